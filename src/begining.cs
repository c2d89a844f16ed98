/*
 * Loads the word list once and answers dictionary questions for the rest of the game. Awake keeps
 * a single instance across scene loads and fills the lists at once, so checkWordExits and
 * checkWordValid work from any later scene. Words are grouped by length, so each lookup searches
 * only the group that can match.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

public class begining : MonoBehaviour {

	public static begining instance;

    public List<string> listDict = new List<string>();
    public List<string> listDict_3 = new List<string>();
    public List<string> listDict_4 = new List<string>();
    public List<string> listDict_5 = new List<string>();
    public List<string> listDict_6 = new List<string>();
    public List<string> listDict_7 = new List<string>();

    public GameObject obb;
	// Use this for initialization
	void Awake () 
    {
		// A second copy, made when this scene loads again, destroys itself and returns before
		// loading, so the file is read only once.
		if(instance == null)
		{
			instance = this;
		}else{
			Destroy(gameObject);
			return;
		}
		
		DontDestroyOnLoad(gameObject);

        getDictionary();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
    public static begining getIntance()
    {
        return instance;
    }

    void getDictionary()
    {
        StreamReader sr = null;
        //dict
        string fileName = "words2.txt";
        string pathS = string.Empty;

        // The file is fetched through WWW because on some platforms the streaming assets folder is
        // not a plain file path; the empty loop blocks until the download is done.
        string filePath = System.IO.Path.Combine(Application.streamingAssetsPath, fileName);
        WWW www = new WWW(filePath);
        while(!www.isDone)
        {

        }
        string dbPath = Application.persistentDataPath + "/db";
        // The bytes are written to a file under persistentDataPath so that a StreamReader can read
        // them line by line.
        System.IO.File.WriteAllBytes(dbPath, www.bytes);
        pathS = dbPath;

        sr = new StreamReader(pathS);

        if(sr == null)
        {
            Debug.Log("puzzles.txt not found or not readable");
            obb.SetActive(true);
        }else{
            string line = string.Empty;
            // The last ReadLine returns null at the end of the file, and that null is added as
            // well; this is why every filter below drops null.
            do 
            {
                line = sr.ReadLine();
                listDict.Add(line);
            } while(line != null);
            sr.Close();

            listDict_3 = listDict.Where(s => (s != string.Empty && s != null && s.Length == 3)).ToList();
            listDict_4 = listDict.Where(s => (s != string.Empty && s != null && s.Length == 4)).ToList();
            listDict_5 = listDict.Where(s => (s != string.Empty && s != null && s.Length == 5)).ToList();
            listDict_6 = listDict.Where(s => (s != string.Empty && s != null && s.Length == 6)).ToList();
            // Words of seven letters or more share this one list.
            listDict_7 = listDict.Where(s => (s != string.Empty && s != null && s.Length >= 7)).ToList();
        }
    }

    public bool checkWordExits(string word)
    {
        if(instance == null)
            return false;

        // Words shorter than three letters match no list and return false.
        int lenhW = word.Length;
        if(lenhW == 3)
        {
            return listDict_3.Contains(word);
        
        }else if(lenhW == 4)
        {
            return listDict_4.Contains(word);

        }else if(lenhW == 5)
        {
            return listDict_5.Contains(word);

        }else if(lenhW == 6)
        {
            return listDict_6.Contains(word);

        }else if(lenhW >= 7)
        {
            return listDict_7.Contains(word);
        }

        return false;
    }

    public bool checkWordValid(List<string> words)
    {
        // Each entry must appear as a substring somewhere in a listed word of the same count, in
        // any order. Repeats are not counted, so a, a, t passes if cat is listed. With seven or
        // more entries, only the first seven are tested.
        if(words.Count == 3)
        {
            var matches = listDict_3.Where(s => (s.Contains(words[0]) && s.Contains(words[1]) && s.Contains(words[2])));

            return matches.Count() > 0;

        }else if(words.Count == 4)
        {
            var matches = listDict_4.Where(s => (s.Contains(words[0]) && s.Contains(words[1]) && s.Contains(words[2]) && s.Contains(words[3])));

            return matches.Count() > 0;

        }else if(words.Count == 5)
        {
            var matches = listDict_5.Where(s => (s.Contains(words[0]) && s.Contains(words[1]) && s.Contains(words[2]) && s.Contains(words[3]) && s.Contains(words[4])));

            return matches.Count() > 0;

        }else if(words.Count == 6)
        {
            var matches = listDict_6.Where(s => (s.Contains(words[0]) && s.Contains(words[1]) && s.Contains(words[2]) && s.Contains(words[3]) && s.Contains(words[4]) && s.Contains(words[5])));

            return matches.Count() > 0;
            

        }else if(words.Count >= 7)
        {
            var matches = listDict_7.Where(s => (s.Contains(words[0]) && s.Contains(words[1]) && s.Contains(words[2]) && s.Contains(words[3]) && s.Contains(words[4]) && s.Contains(words[5]) && s.Contains(words[6])));

            return matches.Count() > 0;
        }

        return false;
    }

    public void savePrefKey()
    {
        // Sets the open level back to 1; the level buttons and the map camera read this value.
        PlayerPrefs.SetInt("level_open",1);
    }
}

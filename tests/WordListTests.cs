/*
 * The word list loads once and answers whether a word exists and whether letters can make
 * one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WordListTests : GameTest
{
    [Fact]
    public void LoadsOnceAndAnswersForEachLength()
    {
        Load(0);
        // The menu is loaded twice. The same instance comes back, "look" lists one "begining"
        // object, and listDict keeps its count, so the words are not loaded again.
        begining words = begining.getIntance();
        int loaded = words.listDict.Count;
        Assert.True(words.listDict_3.Count > 500 && words.listDict_6.Count > 500);

        Load(0);
        Assert.Same(words, begining.getIntance());
        Printed();
        Run("look");
        Assert.Single(Printed().Split("\n"), l => l.Trim() == "begining");
        Assert.Equal(loaded, words.listDict.Count);

        foreach (string w in new[] { "cat", "tree", "house", "garden" })
        {
            Assert.True(words.checkWordExits(w), w);
        }
        Assert.False(words.checkWordExits("qzxv"));
        Assert.False(words.checkWordExits("ab"));
        // Letters count in any order: t, a, c spell "cat", and e, s, u, o, h spell "house".
        Assert.True(words.checkWordValid(new List<string> { "t", "a", "c" }));
        Assert.True(words.checkWordValid(new List<string> { "e", "s", "u", "o", "h" }));
        Assert.False(words.checkWordValid(new List<string> { "q", "x", "z" }));
    }
}

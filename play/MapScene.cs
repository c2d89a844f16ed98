/*
 * Scene 2, the level map: the engine's part, standing in for Unity's scene file. Lays out loading,
 * camera (Camera, cameSellectLevel and its options board) and list_btn with the level buttons 1..45
 * in rows of 9: each a btnSellectLevel with a Collider (tapped to start the level), the inactive
 * child done, nomal, and score (Score showing the level number with the digit sprites, turned to
 * the camera).
 */
using UnityEngine;

public static class MapScene
{
    public static void Build()
    {
        Shared.Loading();

        GameObject cam = Shared.Obj("camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<cameSellectLevel>().optionBoard = Shared.OptionBoard(cam.transform);

        Transform list = Shared.Obj("list_btn").transform;
        for (int i = 0; i < 45; i++)
        {
            Transform btn = Shared.Obj((i + 1).ToString(), list, new Vector3((i % 9 - 4) * 2f, 0, i / 9 * 2f)).transform;
            btn.gameObject.AddComponent<btnSellectLevel>();
            btn.gameObject.AddComponent<Collider>();
            Shared.Spr("done", btn, "level_done", false);
            Shared.Spr("nomal", btn, "level_open");
            Score s = Shared.Make<Score>("score", btn);
            s.transform.localPosition = new Vector3(0, 1, 0);
            s.listSprite = Shared.Sps("digit_", 10);
            s.num1 = Shared.Spr("num1", s.transform, "digit_0").gameObject;
            s.num2 = Shared.Spr("num2", s.transform, "digit_0").gameObject;
            s.num3 = Shared.Spr("num3", s.transform, "digit_0").gameObject;
            s.mainCam = cam.transform;
        }
    }
}

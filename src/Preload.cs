/*
 * Builds the puzzle's bread tiles from the player's chosen bread set and loads the player's
 * avatar, then fills the mission balloon once missions exist. UpdateTiles runs on every enable: it
 * loads bread and avatar prefabs from Resources, resets the ghost objects of one or two
 * PuzzleCanvas instances, and swaps each tile's bun for a fresh copy while also handing copies to
 * those ghost objects. Update polls each frame until the MissionSystem has a mission set, then
 * fills the balloon once.
 */
using UnityEngine;

public class Preload : MonoBehaviour
{
    public int[] puzzleTileIdValue;
    public GameObject[] puzzleTileValue;
    public GameObject[] buns;
    public GameObject floor;
    public GameObject table;
    public GameObject background;
    public bool init;
    public PuzzleCanvas canvas;
    public PuzzleCanvas canvas2;
    public GameObject popup;
    public GameObject popupBuyPanel;
    public MissionSystem missionSystem;
    bool updatedBalloon;
    public Bread[] bread;
    public Avatar[] avatar;
    public Trophy[] customers;
    public MissionBalloonSystem missionBalloon;

    void OnEnable()
    {
        UpdateTiles();
    }

    void Update()
    {
        if (!updatedBalloon)
        {
            // Without a MissionSystem the check repeats every frame and the balloon is never
            // filled.
            if (missionSystem == null)
            {
                return;
            }

            if (missionSystem.missionSet != null)
            {
                UpdateBalloon();
                updatedBalloon = true;
            }
        }
    }

    void UpdateBalloon()
    {
        // Mission id 0 shows only the match tutorial instead of mission images.
        if (MissionSystem.missionId == 0)
        {
            missionBalloon.DisableAll();
            missionBalloon.matchTutorial.SetActive(true);
            return;
        }
        
        // InitMissionBalloon receives the last mission index, not the count; each mission's
        // breadnumber then indexes the loaded bread array, so it must stay below that array's
        // size.
        missionBalloon.InitMissionBalloon(missionSystem.missionSet.mission.Length - 1);
        for (int i = 0; i < missionSystem.missionSet.mission.Length; i++)
        {
            missionBalloon.ChangeImage(i, bread[missionSystem.missionSet.mission[i].breadnumber].GetComponent<Bread>().image, missionSystem.missionSet.mission[i].missionType);
        }
    }

    public void UpdateTiles()
    {
        // bread has six slots and avatar one, so BreadSetArray must hold at most six entries; buns
        // and puzzleTileValue are indexed by the same positions.
        bread = new Bread[6];
        avatar = new Avatar[1];

        for (int i = 0; i < PlayerInfo.Instance.BreadSetArray.Length; i++)
        {
            // Prefabs are found by path, so a bread set value of 3 loads "Breads/bun 3".
            bread[i] = ((GameObject)Resources.Load("Breads/bun " + PlayerInfo.Instance.BreadSetArray[i])).GetComponent<Bread>();
        }
        
       
        avatar[0] = ((GameObject)Resources.Load("Characters/Avatar " + PlayerInfo.Instance.PlayerCharacter)).GetComponent<Avatar>();
       
        puzzleTileIdValue = PlayerInfo.Instance.BreadSetArray;
        // The ghost objects are reset here, before the loop below adds one bun per bread to each
        // of them.
        canvas.ghostingObject.Reset();
        if (canvas.bigGhostObject != null)
            canvas.bigGhostObject.Reset();

        if (canvas2 != null)
        {
            canvas2.ghostingObject.Reset();
            if (canvas2.bigGhostObject != null)
                canvas2.bigGhostObject.Reset();
        }

        for (int i = 0; i < PlayerInfo.Instance.BreadSetArray.Length; i++)
        {
            // The tile's previous bun is destroyed before its replacement is parented, placed at
            // the tile origin, scaled to 0.8 and stored back in buns[i].
            if (buns[i] != null)
                Destroy(buns[i]);
            GameObject go = Instantiate(bread[i].gameObject);
            go.transform.parent = puzzleTileValue[i].gameObject.transform;

            PuzzleTileValue ptv = puzzleTileValue[i].GetComponent<PuzzleTileValue>();
            Bread bun = go.GetComponent<Bread>();
        
            // The tile's value id comes from the bun prefab's own index, not from the
            // BreadSetArray entry.
            ptv.valueId = bun.index;
            ptv.bun = bun;
        
            ptv.bunRenderer = bun.GetComponent<MeshRenderer>();
            go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            go.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            buns[i] = go;

            if (canvas.bigGhostObject != null) 
                canvas.bigGhostObject.AddBun(Instantiate(bread[i].gameObject));

            GameObject newGO = Instantiate(bread[i].gameObject);
            // Only the copy for canvas's ghostingObject gets a fully transparent white color on
            // its material; the canvas2 copies keep the prefab's color.
            newGO.GetComponent<MeshRenderer>().material.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, 0.0f));
            canvas.ghostingObject.AddBun(newGO);

            if (canvas2 != null)
            {
                if (canvas2.bigGhostObject != null)
                    canvas2.bigGhostObject.AddBun(Instantiate(bread[i].gameObject));

                canvas2.ghostingObject.AddBun(Instantiate(bread[i].gameObject));
            }
        }
    }
}

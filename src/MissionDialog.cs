/*
 * Fills and shows a dialog for one MissionSet. It writes one "type: goal" line per mission, then
 * the life cost. Play starts a map change through PuzzlePlayMissionMap. The instance stores itself in
 * a static field at Start and then hides itself, so other code reaches it through that field.
 */
using UnityEngine;
using UnityEngine.UI;

// This script contains the dialog box that displays mission info on play.
// Therefore this script should be part of the dialogbox prefab since it handles some stuff as well.
public class MissionDialog : MonoBehaviour{

    public Text header, messageHeader, message;
    public Image icon;
    public Button playButton;
    public Text buttonText;
    public GameObject missionCompleteGraphic;
    // Canvas group
    public CanvasGroup canvasGroup;
    //The mapmission
    private MissionSet mapMission;

    public static MissionDialog missionDialog;

    // Initialize the dialogbox instance on start once
    private void Start()
    {
        missionDialog = this;
        missionDialog.gameObject.SetActive(false);
    }

    // This function updates the dialogbox
    public void UpdateDialog(string h1, int imageId, MissionSet missionSet)
    {
        missionCompleteGraphic.SetActive(false);
        mapMission = missionSet;
        canvasGroup.alpha = 1;
        message.text = string.Empty;
        header.text = h1;
        // With two missions the text reads "type: goal", "type: goal", then "COSTS: n" on three
        // lines.
        for (int i = 0; i < mapMission.mission.Length; i++)
        {
            message.text += mapMission.mission[i].missionType + ": " + mapMission.mission[i].goal + "\n";
        }
        message.text += "COSTS: " + mapMission.lifeRequirement;

        // A nonzero imageId leaves the icon in whatever state it was last in.
        if (imageId != 0)
        {

        }
        else
        {
            icon.gameObject.SetActive(false);
        }
        // Open the dialogbox 
        missionDialog.gameObject.SetActive(true);
    }

    /// <summary>
    /// On play mission btn
    /// </summary>
    public void PlayMission()
    {
        MissionSystem.testMode = false;
        // The map to load comes from MissionSystem.missionId, not from the MissionSet shown in the
        // dialog.
        PuzzlePlayMissionMap.puzzlePlayMissionMap.ChangeMap(MissionSystem.missionId);
    }

    private void Update()
    {
    }

}

/*
 * Fills a mission window each time it is enabled from the player's current mission: it switches
 * the mission system to that set, shows its win or mission text, builds one balloon per mission
 * goal, and shows the customer's name and picture.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransitionWindow : MonoBehaviour
{

    public int missionSetId = -1;

    public Text customerName;
    public Image[] customerImage;


    MissionSet missionSet;

    public MissionBalloonSystem missionBalloon;

    int diffMin;
    int diffMax = 9;


    public Text missionText;

    public bool win;

    void OnEnable()
    {
        GenerateFromArray(PlayerInfo.Instance.PlayerCurrentMission);
    }



    public void GenerateFromArray(int id)
    {
        missionSetId = id;
        missionSet = MissionSystem.ChangeMissionSet(id);

        if (win)
        {
            missionText.text = missionSet.winText;
            if (missionText.GetComponent<AutoType>())
            {
                // An AutoType component, if present, is given the same text through its own
                // method.
                missionText.GetComponent<AutoType>().ChangeMessage(missionSet.winText);
            }
        }
        else
        {
            missionText.text = missionSet.missionText;
        }

        // Passes the last mission index, e.g. 2 for three missions.
        missionBalloon.InitMissionBalloon(missionSet.mission.Length - 1);

        for (int i = 0; i < missionSet.mission.Length; i++)
        {
            missionBalloon.ChangeImage(i, AssetList.Instance.UserBread[missionSet.mission[i].breadnumber].image ,missionSet.mission[i].missionType);
            // Score goals are shown as money, other goal types as plain text.
            if (missionSet.mission[i].missionType == MissionType.Score)
            {
                missionBalloon.ChangeMoney(i, missionSet.mission[i].goal);
            }
            else
            {
                missionBalloon.ChangeText(i, missionSet.mission[i].goal);
            }
        }

        // A custom name overrides the current customer's default name; both are upper-cased.
        if (missionSet.customName != string.Empty)
        {
            customerName.text = missionSet.customName.ToUpper();

        }
        else
        {
            customerName.text = AssetList.Instance.CurrentMissionCustomer.defaultCustomerName.ToUpper();
 
        }

        for (int i = 0; i < customerImage.Length; i++)
        {
            customerImage[i].sprite = AssetList.Instance.CurrentMissionCustomer.image;
        }

    }


}

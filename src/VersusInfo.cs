/*
 * Coordinates the two versus player selectors and starts loading the match once they are ready.
 * The constructor stores the newest instance in a static field so that selectors can reach it.
 * Each enable resets both selectors to the selecting state. Every frame until loading starts, Play
 * checks their status, records the chosen characters in PlayerInfo, and sets the CPU and engine
 * flags before calling the versus animation to load.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersusInfo : MonoBehaviour
{
    public static VersusInfo instance;
    public VersusSelectPlayer[] players = new VersusSelectPlayer[2];
    public Text[] avatarNames = new Text[2];
    public Text[] avatarNameCopy = new Text[2];
    private bool readyToPlay;
    public GotoScene sceneChange;
    private bool nowLoading;

    public VersusInfo()
    {
        instance = this;
    }

    void OnEnable()
    {
        foreach (VersusSelectPlayer player in players)
        {
            player.UpdateStatus(0);
            
            player.scrollRect.enabled = true;

        }
    }

    void Update()
    {
        // nowLoading becomes true in either loading branch of Play, which stops these per-frame
        // checks.
        if (!nowLoading)
            Play();
    }

    #region Main_Functions
    /// <summary>
    /// Prepares the assets. 
    /// </summary>
    public void PrepareAssets()
    {
        AssetList.Instance.UserLoadCharacters();
    }

    /// <summary>
    /// Checks status of players to verify whether of ready to start playing.
    /// </summary>
    public void Play()
    {
        readyToPlay = true;
        foreach (VersusSelectPlayer player in players)
        {
            if (player.Status() != 1)
            {
                readyToPlay = false;
            }
            else
            {
                // Runs for each ready selector and records both selectors' current indexes.
                PlayerInfo.Instance.SetVSPlayer1Character(players[0].index);
                PlayerInfo.Instance.SetVSPlayer2Character(players[1].index);

                foreach (VersusSelectPlayer playerChecker in players)
                {
                    // Loading against the computer starts as soon as one selector is ready and any
                    // selector is a CPU, even if readyToPlay ends up false.
                    if (playerChecker.isCPUplayer)
                    {
                        PlayerInfo.Instance.isCPUplayer = true;
                        //Play against a CPU
                        nowLoading = true;
                        PrepareAssets();
                        PuzzlerEngine.VSComputer = true;
                        PuzzlerEngineVSList.StaticReset();
                        VersusAnimation.Instance.StartToLoad();
                    }
                }
            }
        }
        // When every selector is ready, this block runs after any CPU branch above, so its
        // human-versus-human flags are the ones left set.
        if (readyToPlay)
        {
            // Assign Players Accordingly
            nowLoading = true;
            PrepareAssets();
            PlayerInfo.Instance.isCPUplayer = false;
            PuzzlerEngine.VSComputer = false;
            PuzzlerEngineVSList.StaticReset();
            if (MusicPlayer.current != null)
            {
                Destroy(MusicPlayer.current.gameObject);
                MusicPlayer.current = null;
            }
            Debug.Log(VersusAnimation.Instance.name);
            VersusAnimation.Instance.StartToLoad();
        }
    }
    #endregion
}

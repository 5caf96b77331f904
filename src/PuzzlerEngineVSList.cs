/*
 * Tracks a versus match through static stats. Awake creates the stats if none exist, draws the
 * round markers and shows the start splash. UpdateMatch records a round winner, and IsLastMatch is
 * true once any player has two wins. StaticReset clears the stats, so the next Awake starts fresh.
 * The class also builds a shared random tile preset and sends attacks to every engine except the
 * attacker.
 */
using UnityEngine;

public class PuzzlerEngineVSStats
{
    public int roundsAmount;

    public int[] playerWins;
}

public class PuzzlerEngineVSList : MonoBehaviour {

    public PuzzlerEngine[] engines;
    public PuzzlerEngineVSRounds[] rounds;
    public PuzzlerEngineVSSplash splash;
    public EndscreenVSWin endscreenVSwin;

    /// <summary>
    /// Static, so the match state is shared by all instances and outlives any one of them.
    /// </summary>
    public static PuzzlerEngineVSStats stats;

    private string VSPreset = string.Empty;
    private string VSPresetCanvas = string.Empty;

    public AudioClip attacked;

    // Has any player won enough rounds?
    public bool IsLastMatch() {
        // Needs existing stats; two round wins for any player ends the match.
        for (int i = 0; i < stats.playerWins.Length; i++) {
            if (stats.playerWins[i] >= 2) {
                return true;
            }
        }
        return false;
    }

    public bool IsFirstMatch() {
        if (stats == null)
            return true;
        if (stats.roundsAmount <= 0)
            return true;
        return false;
    }

    public void UpdateMatch(int winner) {
        // The winner is an index into playerWins, so it must be below the engine count.
        stats.roundsAmount++;
        stats.playerWins[winner]++;
    }

    public void GetWinner() {

    }

    private void Awake() {
        if (stats == null) {
            Reset();
        }
        UpdateRoundsGraphic();
        splash.ShowStart(stats.roundsAmount);
    }

    public void UpdateRoundsGraphic() {
        for (int i = 0; i < rounds.Length; i++) {
            rounds[i].SetRounds(stats.playerWins[i]);
            endscreenVSwin.UpdateBullets(i,i);
        }
    }
    public static void StaticReset() {
        stats = null;
    }

    public void Reset() {
        // set match data

        stats = new PuzzlerEngineVSStats();

        // One win counter per engine; roundsAmount starts at zero.
        stats.playerWins = new int[engines.Length];
    }

    public string GetVSPresetCanvas() {
        return VSPresetCanvas;
    }


    /// <summary>
    /// Will set a custom canvas for both players if they're equal
    /// </summary>
    /// <param name="canvas"></param>
    public void SetVSPresetCanvas(string canvas) {
        VSPresetCanvas = canvas;
    }

    public string GetVSPreset() {
        // Generated once: 200 values from AdvanceRandom between 0 and AllowedTiles, joined as
        // text. Every caller then gets the same sequence.
        if (VSPreset == string.Empty) {
            VSPreset = string.Empty;
            for (int i = 0; i < 200; i++) {
                VSPreset += AdvanceRandom.Range(0, engines[0].puzzleCanvas.AllowedTiles()).ToString();
            }
        }

        return VSPreset;
    }

    public void AttackPlayers(PuzzlerEngine attacker, Vector3 from) {
        foreach (PuzzlerEngine engine in engines) {
            if (engine == attacker) {
                continue;
            }
            // Each other engine gets the attacked popup, has its drop counter reset and receives
            // one attack tile.
            engine.comboPopupSystem.ShowAttacked();
            engine.puzzleCanvas.PuzzleDropCounterReset();
            Attacked(from, engine.puzzleCanvas);
        }
    }

    public void Attacked(Vector3 from, PuzzleCanvas canvas) {
        int column = canvas.GetRandomColumnForAdd();
        // A negative column means no room, so no sound plays and no tile is added.
        if (column < 0)
            return;

        if (attacked != null)
        {
            UIAudioLibrary.PlaySound(attacked);
        }
        canvas.puzzleRandomizer.RandomizeQueuedId();
        // Picks a value unlike its neighbours at the column's top tile and adds it starting from
        // the attacker's position.
        PuzzleTileValue tile = canvas.puzzleTileValue[canvas.puzzleRandomizer.GetRandomPuzzleNoSimilarAround(column, canvas.puzzleColumn[column].GetHighestTileNoNegative(false))];
        PuzzleTileValue value = canvas.AddTileForceCustomPlacement(column, tile, false, from);
        if (value != null)
        {
            // On success the tile is marked attacking with particles and a trail, and further tile
            // adds on that canvas are blocked.
            value.tileIsAttacking = true;
            value.SetMoveParticle(true, 30.0f);
            value.SetMoveParticleTrail(true, 0.5f);
            value.SetFinishedFalling(false);
            canvas.AllowTileAdd(false);
        }
    }
}

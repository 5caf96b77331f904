/*
 * Runs one player's bread-matching board: a grid of columns (puzzleColumn) and an upcoming-piece
 * queue (puzzleStack) whose slot 0 is the piece the player drops next. A drop goes through
 * PlayerAddTile, AddTile and AddTileForce, and then AddNewStack shifts the queue. Update drives
 * the rest each frame: it advances column animations, runs CheckPuzzle for matches and steps
 * ConfirmTileAllowed. It also runs the mission timer and the full-column countdown in
 * UpdatePuzzleStackCounter. Much of this is gated by allowTileAdd, which is -1 while blocked,
 * counts pending confirmations while positive and allows a drop only at 0. A loss flows from
 * GameOver through queueGameover to ForceGameOver, which restarts a beginner's game, offers a
 * revive, or ends the game. The Upgrade methods map shop levels onto tuning tables.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class PuzzleCanvas : MonoBehaviour
{
	public PuzzlerEngine engine;
	public SpecialAttackRandomizer specialAttackRandomizer;
	public CustomerAttackSystem customerAttackSystem;

	public GameObject alertVignette;
	public GameObject vsSpark;
	public AudioClip alertVignetteVoice;
	public PuzzleTable table;
    public PuzzleChecker puzzleChecker;
	public PuzzleTileSpecialSystem puzzleTileSpecialSystem;
	public PuzzleMainCharacter mainCharacter;
    /// <summary>
    /// Tile prototypes indexed by tile id; GetRandomPuzzle, RandomFallOnColumn, PopulateStack and
    /// AddTilesBelow all pick a piece by indexing into this array.
    /// </summary>
    public PuzzleTileValue[] puzzleTileValue;
	public PuzzleTileValue[] queueTileValue;
	public PuzzleScoreCrowd puzzleScoreCrowd;
    /// <summary>
    /// Board columns indexed by column id; every board-wide loop in this class walks this array in
    /// order.
    /// </summary>
    public PuzzleColumn[] puzzleColumn;
    public PuzzleColumn[] puzzleColumnTile;
    /// <summary>
    /// Queue of upcoming pieces; slot 0 is the piece a drop places, and AddNewStack removes it and
    /// appends a new random piece at the end.
    /// </summary>
    public PuzzleColumn puzzleStack;

    public AudioClip holdBreadSound;
    public AudioClip correctSound;
	public AudioClip correctSoundCrunch;
	public AudioClip[] correctSoundVariations;
    public AudioClip matchedSpecialSound;

    /// <summary>
    /// Count of preset pieces already taken from presetPieces by GetRandomPuzzle.
    /// </summary>
    private int tileGenerated=0;

    public MovingBackgroundLevelSystem movingBackgroundLevelSystem;

    public int gravityVertical = 0;
    public int gravityHorizontal = 0;

	public bool allowStacksFall = false;
	public PuzzleGhostSystem ghost;
	public PuzzleGhosting ghostingObject;
	public PuzzleGhosting bigGhostObject;
	public PuzzleBigGhosting upcomingGhostCursor;
	/// <summary>
	/// Column currently showing the drop preview; only GhostTileColumn assigns it, and the drop and
	/// cancel methods compare against it.
	/// </summary>
	PuzzleColumn ghostedColumn;
	bool hasHighlightedGhostTile = false;
	public PuzzleTileDestroyer puzzlePieceDestroyer;
	public PuzzleDropCounter puzzleDropCounter;
	public PuzzleStackFullLoseCounter[] missionTimeLimitCounters;
	public PuzzleStackFullLoseCounter[] puzzleStackFullLoseCounter;

	public PuzzleAttackProgressBar puzzleAttackProgressBar;

    /// <summary>
    /// -999 means "not started yet"; UpdateSpecialBreadSystem replaces it with a real count on
    /// first use.
    /// </summary>
    int countDownTillSpecialDestroy=-999;
    int countDownTillSpecialAdd=-999;
    bool updateSpecialBread = false;
    public PuzzleTileHolder puzzleTileHolder;
	/// <summary>
	/// Index into puzzleTileValue that GetDebugPuzzle returns.
	/// </summary>
	int forceTile=0;
	/// <summary>
	/// Drop gate: 0 allows a drop, -1 blocks it (AllowTileAdd(false)), and a positive value counts
	/// the ConfirmTileAllowed calls still needed before drops reopen.
	/// </summary>
	int allowTileAdd=0;
	int tileAllowedFailSafe=3;
	/// <summary>
	/// True only while PopulateStack runs, so the pieces it places spawn without the "Start"
	/// particle.
	/// </summary>
	bool populatingStack = false;

	public int debugAdvanceLevelProgress=0;
	public int debugStartLevel=0;
	public int debugStartSpeed = 0;
	public PuzzleRandomizer puzzleRandomizer;
	public AudioClip shoot;
	public AudioClip preplace;
	/// <summary>
	/// Saved queue text read from PlayerPrefs by LoadResumeGame; GetRandomPuzzle consumes its
	/// digits before the first comma.
	/// </summary>
	string presetPieces = string.Empty;

	public PuzzlePlayerStats playerStats = new PuzzlePlayerStats();

	public int runningCombo=0;

	/// <summary>
	/// Set after CheckPuzzle finds a match, so that the next call animates the result instead of
	/// checking again.
	/// </summary>
	bool alreadyChecked = false;
	/// <summary>
	/// True once a check has run since the last player drop; Update only steps ConfirmTileAllowed
	/// while it is set.
	/// </summary>
	bool puzzleAlreadyChecked = false;
	bool gameStarted = false;
	public bool superWin=false;
	/// <summary>
	/// Set by GameOver; Update keeps retrying ForceGameOver while it is set and no special is
	/// active.
	/// </summary>
	bool queueGameover = false;
	public GameObject revivePopup = null;

	public PuzzlePushMover pushMover;
	public MissionSystem missionSystem;
	public EngineDifficultySystem engineDifficultySystem;
	public Animator bottomGuiAnimator;

	public bool AllowTileAddBelow = true;

	public string GetPresetPieces(){
		return presetPieces;
	}

	/// <summary>
	/// Counts a UseSpecial mission step, removes the special from the matched tile and activates
	/// it. In VS it only re-fires the spark and returns before any popup or voice.
	/// </summary>
	public void MatchedSpecial(PuzzleTile tile){
		if(missionSystem!=null){
			int oldScore = missionSystem.currentScore;
			missionSystem.GenericScoreUpdate (MissionType.UseSpecial, 1);
		}

		puzzleTileSpecialSystem.RemoveSpecial (tile.tileValue);

		puzzleTileSpecialSystem.ActiveSpecial ();
		if (engine.GetGameType () == PuzzleGameType.VS) {
			if(vsSpark!=null){
				// Turning the spark off and on in the same frame makes Unity treat it as newly
				// enabled, so its effect restarts even if it was already showing.
				vsSpark.SetActive (false);
				vsSpark.SetActive (true);
			}
			return;
		}else{
			if (engine.comboPopupSystem.superGetPopup != null) {
				engine.comboPopupSystem.superGetPopup.ComboShow ();
			}
		}

		if(matchedSpecialSound==null){
			return;
		}
		if (GameSettings.GetVoice ()) {
			GetComponent<AudioSource>().PlayOneShot(matchedSpecialSound,PlayVoice.volume+6);
		}
	}

    public bool IsGhosted(PuzzleColumn column){
        if(column != ghostedColumn){
            return false;
        }
        return true;
    }

	/// <summary>
	/// Drops are ignored unless the tap effect reports a full bread and a column is being
	/// previewed.
	/// </summary>
	public void DropOnGhostedColumn(){
        if(!engine.tapEffect.IsFullBread()){
            return;
        }
		if(ghostedColumn == null){
			return;
		}
		// The second engine in a VS pair gets the place particle turned 180 degrees around Y;
		// every other board uses the unturned rotation.
		if(engine.GetGameType() == PuzzleGameType.VS && engine.puzzlerEngineList.engines[1] == engine){
			ParticleLibrary.CreateParticle("place", ghostingObject.transform.position, Quaternion.Euler(270,180,0));
		}else{
			ParticleLibrary.CreateParticle("place", ghostingObject.transform.position, Quaternion.Euler(270,0,0));
		}
		engine.comboPopupSystem.tableLights.gameObject.SetActive (true);
		engine.comboPopupSystem.tableLights.SetTrigger ("Quick Shine");
		BleepMissionTimeLimit ();
		ghostedColumn.DropBread();
		// Checked again with Unity's implicit bool, which is false for null or destroyed objects,
		// before the preview is cancelled.
		if(ghostedColumn){
			ghostedColumn.CancelGhostTileColumn();
		}
	}

	/// <summary>
	/// Requests for any column other than the previewed one are ignored, so stale cancels do not
	/// hide the current preview.
	/// </summary>
	public void CancelGhostTileColumn(PuzzleColumn column){
		if(column != ghostedColumn){
			return;
		}
		ClearHighlights ();
		ghostingObject.gameObject.SetActive(false);
	}

	public void ClearHighlights(){
		for(int i=0;i<puzzleColumn.Length;i++){
			for(int j=0;j<puzzleColumn[i].puzzleTile.Length;j++){
				puzzleColumn[i].puzzleTile[j].SetHighlight(false);
			}
		}
		hasHighlightedGhostTile = false;
	}

	/// <summary>
	/// Highlights a pair of cells at offsets (offX,offY) and (offX2,offY2) from (x,y) when both are
	/// on the board, both hold bread, both match tileId and neither is Chocolate. For example,
	/// offsets (-1,0) and (-2,0) test the two cells to the left in the same row, so the dropped
	/// piece would complete three in a row. Any out-of-range or empty cell returns early, without
	/// highlighting either cell.
	/// </summary>
	public void HighlightTileIfSame(int x, int y,int offX, int offY, int offX2, int offY2, int tileId){
		if(x+offX < 0){
			return;
		}
		if(x+offX >= puzzleColumn.Length){
			return;
		}
		if(y+offY < 0){
			return;
		}
		if(y+offY >= puzzleColumn[x+offX].puzzleTile.Length){
			return;
		}
		if(x+offX2 < 0){
			return;
		}
		if(x+offX2 >= puzzleColumn.Length){
			return;
		}
		if(y+offY2 < 0){
			return;
		}
		if(y+offY2 >= puzzleColumn[x+offX2].puzzleTile.Length){
			return;
		}
		if(puzzleColumn[x+offX].puzzleTile[y+offY].tileValue == null){
			return;
		}
		if(puzzleColumn[x+offX2].puzzleTile[y+offY2].tileValue == null){
			return;
		}
		if(tileId == puzzleColumn[x+offX].puzzleTile[y+offY].tileValue.tileId &&
		   tileId == puzzleColumn[x+offX2].puzzleTile[y+offY2].tileValue.tileId){
			if(puzzleColumn[x+offX].puzzleTile[y+offY].tileValue.IsBreadType(BreadType.Chocolate)){
				return;
			}
			if(puzzleColumn[x+offX2].puzzleTile[y+offY2].tileValue.IsBreadType(BreadType.Chocolate)){
				return;
			}
			puzzleColumn[x+offX].puzzleTile[y+offY].SetHighlight(true);
			puzzleColumn[x+offX2].puzzleTile[y+offY2].SetHighlight(true);
			// Recorded so that HasHighlightedGhostTile can report that the preview would score;
			// ClearHighlights resets it.
			hasHighlightedGhostTile = true;
		}
	}

	public bool HasHighlightedGhostTile(){
		return hasHighlightedGhostTile;
	}

	/// <summary>
	/// Tests ten line patterns around the landing cell. Seven treat the drop as the end of a line
	/// of three: left, right, down, and the four diagonals. Three treat it as the middle:
	/// horizontal and both diagonals. No pattern looks upward, since the landing cell is the
	/// column's top piece.
	/// </summary>
	public void HighlightAroundTile(PuzzleColumn column, int tileId){
		int columnY = column.GetHighestTileNoNegative(false);
		if(columnY>=0){
			int columnX = column.columnId;
			HighlightTileIfSame(columnX, columnY, -1, 1, -2, 2,tileId);
			HighlightTileIfSame(columnX, columnY, -1, 0, -2, 0,tileId);
			HighlightTileIfSame(columnX, columnY, -1, -1, -2, -2,tileId);
			HighlightTileIfSame(columnX, columnY, 0, -1, 0, -2,tileId);
			HighlightTileIfSame(columnX, columnY, 1, 1, 2, 2,tileId);
			HighlightTileIfSame(columnX, columnY, 1, 0, 2, 0,tileId);
			HighlightTileIfSame(columnX, columnY, 1, -1, 2, -2,tileId);
			HighlightTileIfSame(columnX, columnY, -1, 0, 1, 0,tileId);
			HighlightTileIfSame(columnX, columnY, -1, -1, 1, 1,tileId);
			HighlightTileIfSame(columnX, columnY, -1,1, 1, -1,tileId);
		}
	}

    public void GhostTileColumn(PuzzleColumn column)
    {
		// A full column, or one whose GetHighestTile reports -1, gets no preview, and the previous
		// preview state is left unchanged.
		if(column.IsFull()){
			return;
		}
		if(column.GetHighestTile(false)==-1){
			return;
		}
		// The preplace sound plays only when the preview moves to a different column, not on
		// repeated calls for the same one.
		if(ghostedColumn != column && preplace != null){
			UIAudioLibrary.PlaySound (preplace);
		}
		HighlightAroundTile(column, puzzleStack.puzzleTile[0].tileValue.tileId);
		ghostingObject.ShowBun(puzzleStack.puzzleTile[0].tileValue.tileId);
		ghostingObject.gameObject.SetActive(true);
		// The ghost is placed on the cell the piece would land in, and it shows the tile id of
		// queue slot 0.
		ghostingObject.gameObject.transform.position = column.puzzleTile[column.GetHighestTile(false)].transform.position;

		ghostedColumn = column;
    }

	/// <summary>
	/// Candidate columns are those whose GetHighestTileNoNegative value is above zero; one is
	/// picked uniformly with Unity's integer Random.Range, and the result is null when there are
	/// none.
	/// </summary>
	public PuzzleTile GetRandomTile(){
		int columns = puzzleColumn.Length;
		PuzzleColumn[] columnCandidates = new PuzzleColumn[columns];
		int ids = 0;
		for(int i=0;i<columns;i++){
			if(puzzleColumn[i].GetHighestTileNoNegative(false) <= 0){
				continue;
			}
			columnCandidates[ids] = puzzleColumn[i];
			ids++;
		}
		if(ids==0){
			return null;
		}
		return columnCandidates[UnityEngine.Random.Range(0,ids)].GetRandomTile();
	}

	public void PuzzleDropCounterReset(){
		if(puzzleDropCounter == null){
			return;
		}
		puzzleDropCounter.ResetCounter();
	}

	/// <summary>
	/// Returns a random index among the columns whose GetHighestTile is not negative, or -1 when
	/// every column reports -1.
	/// </summary>
	public int GetRandomColumnForAdd(){
		int columns = puzzleColumn.Length;
		int[] columnCandidates = new int[columns];
		int ids = 0;
		for(int i=0;i<columns;i++){
			if(puzzleColumn[i].GetHighestTile(false) < 0){
				continue;
			}
			columnCandidates[ids] = i;
			ids++;
		}
		if(ids==0){
			return -1;
		}
		return columnCandidates[UnityEngine.Random.Range(0,ids)];
	}

	/// <summary>
	/// Simulates a player drop on a random open column, unless the game is ending or over.
	/// </summary>
	public void RandomAdd(){
		if(queueGameover){
			return;
		}
		if(engine.gameEnded){
			return;
		}
		int columnId = GetRandomColumnForAdd ();
		if(columnId<0){
			return ;
		}
		PlayerAddTile(columnId,false);
	}

	public bool IsTileDestroyAnimationFinished(){
		return puzzlePieceDestroyer.IsTileDestroyAnimationFinished();
	}

	public int AnimateDestroy(PuzzleTile tile){
		return puzzlePieceDestroyer.AnimateDestroy(tile);
	}

	/// <summary>
	/// Base score per tile rises with the running combo: 25 with no combo, 35 for combo 1, 45 for
	/// combo 2 and 50 for 3 or more.
	/// </summary>
	public void DestroyTile(params GameObject[] tiles){
		switch(runningCombo){
		case 0:
			DestroyTile (tiles,25);
			break;
		case 1:
			DestroyTile (tiles,35);
			break;
		case 2:
			DestroyTile (tiles,45);
			break;
		default:
			DestroyTile (tiles,50);
			break;
		}
	}

	public void DestroyTile(GameObject[] tiles,int score){
		DestroyTile (tiles,score,false);
	}

	/// <summary>
	/// Scores a line of matched tiles and plays their destroy animation. An empty array does
	/// nothing, and a score of 0 destroys the tiles with no label and no points.
	/// </summary>
	public void DestroyTile(GameObject[] tiles,int score,bool dontDestroy){
		if(tiles.Length<=0){
			return;
		}
		// Midpoint of the first and last tile; the slash particle is spawned there.
		Vector3 center = (tiles [0].gameObject.transform.position + tiles [tiles.Length-1].gameObject.transform.position)*0.5f;

		Vector3 dir = tiles[tiles.Length - 1].transform.position - tiles[0].transform.position;
		Vector3 initial_dir = tiles[tiles.Length - 1].transform.right;
		Quaternion transformRotation = Quaternion.Euler(0, Vector3.Angle (dir, initial_dir), 0);

		if(mainCharacter!=null){
			mainCharacter.Yes ();
		}
		if(score==0){
			puzzlePieceDestroyer.DestroyTile (tiles,string.Empty);
		}else{
			// Points per tile are score*10 plus scoreMultiplier*10. For example, a first match
			// (25) with scoreMultiplier 1.5 gives 250+15 = 265, and three tiles add 795 to the
			// engine score. Once the round has ended, bonusRoundMultiplier*100 replaces the value:
			// 1.1 gives 110 per tile.
			float scoreCalc = score;
			scoreCalc*=10;
			scoreCalc+=(scoreMultiplier*10);
			if(engine.HasEnded()){
				scoreCalc=bonusRoundMultiplier*100;
			}
			score =(int)scoreCalc;
			// The money label scales the points by ScoreText.ActualScorePercent. Amounts under 1
			// are shown as whole cents rounded down, with ¢; anything else is shown as $ with two
			// decimals.
			float scoreCalcMoney = scoreCalc*ScoreText.ActualScorePercent ();
			string scoreCash = "$";
			if(scoreCalcMoney<1){
				scoreCash = Mathf.Floor (scoreCalcMoney*100)+"¢";
			}else{
				scoreCash+=scoreCalcMoney.ToString("0.00");
			}
			if(!engine.HasEnded() && !IsSpecialActivated()){
				ParticleLibrary.CreateParticle("slash", center, tiles [tiles.Length-1].transform.position);
			}
			// After the end, while no game-over state is set, tiles vanish without a label and
			// without adding score.
			if(engine.HasEnded() && engine.engineGameOver.GetGameOverState()==GameOverState.Null){
				puzzlePieceDestroyer.DestroyTile (tiles,string.Empty);
			}else{
				puzzlePieceDestroyer.DestroyTile (tiles,scoreCash);
				engine.AddScore (score*tiles.Length);
				if(missionSystem!=null){
					missionSystem.GenericScoreUpdate (MissionType.Score, score * tiles.Length);
				}
			}
			// Mission sell counts are only kept during play and only when a mission system is
			// present.
			if(engine.HasEnded() || missionSystem==null){
				return;
			}

			int oldScore = missionSystem.currentScore;
			for(int i = 0;i<tiles.Length;i++){
				// The tile component is looked for under the tile's parent first and on the object
				// itself second; objects with neither are not counted.
				PuzzleTile tile = tiles [i].transform.parent.GetComponentInChildren<PuzzleTile>();
				if(tile==null){
					tile = tiles [i].transform.GetComponent<PuzzleTile>();
				}
				if(tile!=null){
					if(tile.tileValue!=null){
						missionSystem.SellScoreUpdate (1, tile.tileValue.tileId);
					}
				}
			}
		}
	}

	public void RefreshColumns(){
		for(int i=0;i<puzzleColumn.Length;i++){
			puzzleColumn[i].Refresh();
		}
	}

    /// <summary>
    /// Shakes the camera, shows the first combo popup and destroys every piece matching this value
    /// in all columns. AllowTileAdd(false) sets the gate to -1, and ConfirmTileAllowed only steps a
    /// positive gate, so drops stay blocked after this call until something else reopens them.
    /// </summary>
    public void DestroySpecificTile(PuzzleTileValue tile){
		engine.cameraSystem.Shake ();
		engine.comboPopupSystem.comboPopup[0].ComboShow();
		engine.comboPopupSystem.comboPopup[0].ResetImages();
        AllowTileAdd(false);
		for(int i=0;i<puzzleColumn.Length;i++){
            puzzleColumn[i].DestroySpecificTile(tile);
        }
		ConfirmTileAllowed ();
    }

	/// <summary>
	/// Force-destroys every board cell flagged dontCheck, row by row in each column.
	/// </summary>
	public void DestroyAllDontCheck(){
		for(int i=0;i<puzzleColumn.Length;i++){
			for(int j=0;j<puzzleColumn[i].puzzleTile.Length;j++){
				if(puzzleColumn[i].puzzleTile[j].dontCheck){
					puzzleColumn[i].ForceDestroyTile(j);
				}
			}
		}
	}

	/// <summary>
	/// One destruction pass: shakes the camera, shows the combo popup with its text blanked,
	/// destroys one random tile and steps the drop gate.
	/// </summary>
	public void DestroyRandomTiles(){
		Debug.Log ("destryomode");
		engine.cameraSystem.Shake ();
		engine.comboPopupSystem.comboPopup[0].ComboShow();
		engine.comboPopupSystem.comboPopup[0].randomizeText.text = string.Empty;
		DestroyRandomTile();
		ConfirmTileAllowed ();
	}

	public void DestroyRandomTile(){
		// The column is chosen uniformly, so repeated calls can hit the same column more than
		// once.
		puzzleColumn [UnityEngine.Random.Range (0, puzzleColumn.Length)].DestroyRandomTile ();
	}

	/// <summary>
	/// Ten separate passes of DestroyRandomTiles, each with its own shake and popup; it does not
	/// count how many tiles the board holds.
	/// </summary>
	public void DestroyHalfTiles(){
		for(int i=0;i<10;i++){
			DestroyRandomTiles ();
		}
	}

    public void DestroySpecificTiles(int tileId){
		for(int i=0;i<puzzleColumn.Length;i++){
            puzzleColumn[i].DestroySpecificTiles(tileId);
        }
    }

    public void DestroyAllPieces(){
		for(int i=0;i<puzzleColumn.Length;i++){
            puzzleColumn[i].DestroyTileAll();
        }
    }

	public void DestroyAllPiecesForce(){
		for(int i=0;i<puzzleColumn.Length;i++){
			puzzleColumn[i].ForceDestroyTileAll(true);
		}
	}

	public void DestroyAllPiecesForceOnlyDestroyable(){
		for(int i=0;i<puzzleColumn.Length;i++){
			puzzleColumn[i].ForceDestroyTileAll(false);
		}
	}

	/// <summary>
	/// Handles a player drop on columnId. The throw animations play before AddTile runs, so they
	/// also play when the drop is rejected.
	/// </summary>
	public bool PlayerAddTile(int columnId,bool inverted){
		if(engine.HasEnded()){
			return false;
		}
		if(engine.comboPopupSystem.IsPopupVisible()){
			return false;
		}
		if(TileAddAllowed()){
			RefreshColumns ();
		}
		if(mainCharacter!=null){
			mainCharacter.Throw ();
		}
		if(table!=null){
			table.Throw();
		}
		// On success, the drop counter resets and the special countdown is flagged to advance.
		// Clearing puzzleAlreadyChecked makes Update run a fresh match check before the gate is
		// stepped again.
		if(AddTile(columnId,inverted)){
			PuzzleDropCounterReset ();
			tileAllowedFailSafe=3;
			if(shoot!=null){
				UIAudioLibrary.PlaySound (shoot,0.5f);
			}
			updateSpecialBread = true;
			playerStats.movesUsed++;
			SetPuzzleNotChecked ();
			UpdateUpcomingTileColor ();
			return true;
		}else{
			return false;
		}
	}

	public int GetCountDownTillSpecialDestroy(){
		return countDownTillSpecialDestroy;
	}

	/// <summary>
	/// Extra moves a special bread stays on the board outside VS; each spawn outside VS lowers it
	/// by one.
	/// </summary>
	public int specialSkillAmount = 0;
	public float rareMissionFrequency;
	/// <summary>
	/// Advances the special-bread timers once per flagged move, since updateSpecialBread is cleared
	/// on entry. With no special on the board, countDownTillSpecialAdd counts down; at 0 a special
	/// is placed, lasting 10 moves in VS and 10+specialSkillAmount moves elsewhere. With a special
	/// present outside VS, countDownTillSpecialDestroy counts down, and at 0 the special is
	/// removed. A tutorial re-places the special instead of removing it.
	/// </summary>
	public void UpdateSpecialBreadSystem(){
		if(!puzzleTileSpecialSystem.HasSpecial () && engine.IsTutorial()){
			return;
		}
		if(!updateSpecialBread){
			return;
		}
		updateSpecialBread=false;

		// VS caps the wait for the next special at 8 moves.
		if(countDownTillSpecialAdd>8 && engine.GetGameType() == PuzzleGameType.VS){
			countDownTillSpecialAdd = 8;
		}

		// First run: the first special comes after 30 moves, or at once when the first mission is
		// UseSpecial.
		if(countDownTillSpecialAdd<=-999){
			countDownTillSpecialAdd = 30;
			if(missionSystem!=null){
				if(missionSystem.missionSet.mission[0].missionType == MissionType.UseSpecial){
					countDownTillSpecialAdd = 0;
				}
			}
		}
		if(!puzzleTileSpecialSystem.HasSpecial()){
			countDownTillSpecialAdd--;
			if(puzzleAttackProgressBar!=null){
				// The attack bar fills as the count falls: a count of 7 shows 3 of 10.
				puzzleAttackProgressBar.slider.value = 10-countDownTillSpecialAdd;
			}
			if(countDownTillSpecialAdd<=0){
				if(puzzleAttackProgressBar!=null){
					puzzleAttackProgressBar.slider.value = 10;
				}
				if(puzzleTileSpecialSystem.RandomizeSpecialTile()){
					// After a special spawns, the next one waits 75 moves, or 30 on a UseSpecial
					// mission.
					countDownTillSpecialAdd = 75;
					if(missionSystem!=null){
						if(missionSystem.missionSet.mission[0].missionType == MissionType.UseSpecial){
							countDownTillSpecialAdd = 30;
						}
					}
					if(engine.GetGameType() == PuzzleGameType.VS){
						countDownTillSpecialDestroy = 10;
					}else{
						countDownTillSpecialDestroy = 10+specialSkillAmount;
					}
					// The displayed count is two below the stored value at spawn and one below it
					// on later moves. With specialSkillAmount 2, the count is set to 12 and shows
					// 10; the next move stores 11 and still shows 10.
					puzzleTileSpecialSystem.ChangeText((countDownTillSpecialDestroy-1-1).ToString());
					if(engine.GetGameType() != PuzzleGameType.VS){
						specialSkillAmount -= 1;
					}
				}
			}
		}else{
			if(engine.GetGameType() != PuzzleGameType.VS){
				if(countDownTillSpecialDestroy<=-999){
					countDownTillSpecialDestroy = 10+specialSkillAmount;
				}
				countDownTillSpecialDestroy--;
				puzzleTileSpecialSystem.ChangeText((countDownTillSpecialDestroy-1).ToString());
				if(countDownTillSpecialDestroy<=0){
					if(engine.IsTutorial()){
						puzzleTileSpecialSystem.RemoveSpecialAll();
						puzzleTileSpecialSystem.RandomizeSpecialTile();
						countDownTillSpecialDestroy = 10+specialSkillAmount;
						puzzleTileSpecialSystem.ChangeText((countDownTillSpecialDestroy-1).ToString());
						return;
					}
					puzzleTileSpecialSystem.RemoveSpecialAll();
					// After a special expires unused, the next one waits 100 moves, or 10 on a
					// UseSpecial mission.
					countDownTillSpecialAdd = 100;
					if(missionSystem!=null){
						if(missionSystem.missionSet.mission[0].missionType == MissionType.UseSpecial){
							countDownTillSpecialAdd = 10;
						}
					}
					countDownTillSpecialDestroy = 10+specialSkillAmount;
				}
			}
		}
	}

	public bool AddTile(int columnId,bool inverted){
		// Drops the piece at queue slot 0.
		return AddTile (columnId,puzzleStack.puzzleTile[0].tileValue,inverted);
	}

	/// <summary>
	/// Places tileValue on columnId and advances the queue. It returns false when the gate is
	/// closed, during a combo, when every column is full (this also ends the game) or when the
	/// target column reports -1. A successful drop closes the gate (-1).
	/// </summary>
	public bool AddTile(int columnId, PuzzleTileValue tileValue,bool inverted){
		if(!TileAddAllowed()){
			return false;
		}
		if(runningCombo>0){
			return false;
		}

		// The randomizer's queue is generated before the full-board check, so it runs even on the
		// drop that ends the game.
		puzzleRandomizer.GenerateQueue();
		if(AllColumnIsFull ()){
			ForceGameOver();
			return false;
		}
		if(puzzleColumn[columnId].GetHighestTile (inverted) == -1){
			return false;
		}
		puzzleSaveSystem.GameIsSaved(false);
		if(!AddTileForce(columnId, tileValue,inverted)){
			return false;
		}
		AddNewStack();

		AllowTileAdd(false);
		return true;
	}

	/// <summary>
	/// Shifts the queue by one. Slots 0 through nextBreadLevel are shown at full scale with rot
	/// 180, and the later slots are shrunk to zero scale. With nextBreadLevel 1, only slots 0 and 1
	/// are visible. VS writes 10 into the field, which reveals every slot of a queue of up to 11.
	/// </summary>
	public void AddNewStack(){
		puzzleStack.RemoveTile(0);
		puzzleStack.AddTile(GetRandomPuzzle(),false);
		if(engine.GetGameType() == PuzzleGameType.VS){
			nextBreadLevel = 10;
		}
		for(int i=0;i<puzzleStack.puzzleTile.Length;i++){
			if(i >= nextBreadLevel+1){
				break;
			}
			puzzleStack.puzzleTile[i].tileValue.rot = 180;
		}
		for(int i=0;i<puzzleStack.puzzleTile.Length;i++){
			puzzleStack.puzzleTile[i].tileValue.transform.localScale = Vector3.one;
		}
		for(int i=nextBreadLevel+1;i<puzzleStack.puzzleTile.Length;i++){
			puzzleStack.puzzleTile[i].tileValue.transform.localPosition = Vector3.zero;
			puzzleStack.puzzleTile[i].tileValue.transform.localScale = Vector3.zero;
		}
		UpdateBigGhost();
		puzzleTileHolder.UpdatePreview(puzzleStack.puzzleTile[0].tileValue.bun.image.texture);
	}

	public PuzzleTileValue GetDebugPuzzle(){
		return puzzleTileValue[forceTile];
	}

	/// <summary>
	/// Number of distinct tile ids that random pieces may use: 2 for a computer player, 3 to 6 for
	/// level+1 values of 0 to 3, and 6 otherwise. For example, level 0 gives 4.
	/// </summary>
	public int AllowedTiles(){
		if(engine.IsComputer()){
			return 2;
		}
		switch(engine.level+1){
		case 0:
			return 3;
		case 1:
			return 4;
		case 2:
			return 5;
		case 3:
			return 6;
		}
		return 6;
	}

	/// <summary>
	/// Reads the tile one below the GetHighestTileNoNegative value of a random column. The chosen
	/// column's value must be at least 1, or the index becomes -1.
	/// </summary>
	public int GetRandomTopId(){
		int randomColumn = AdvanceRandom.Range (0, puzzleColumn.Length);
		int lastId = puzzleColumn[randomColumn].GetHighestTileNoNegative(false);
		return puzzleColumn [randomColumn].puzzleTile [lastId-1].tileValue.tileId;
	}

	public int GetUpcomingFirstStacks(){
		return GetRandomTopId();
	}

    /// <summary>
    /// Preset pieces are used only when the save system reports them. Each call consumes one
    /// character before the first comma, as a digit id. With "31,…" the first call gives id 3, the
    /// second id 1, and later calls fall back to biased random. A preset with no comma yields no
    /// preset pieces, since IndexOf returns -1.
    /// </summary>
    public PuzzleTileValue GetRandomPuzzle()
    {
		string presetQueue = string.Empty;
		if(puzzleSaveSystem.HasPresetPieces()){
			presetQueue = presetPieces;
		}
		if(presetQueue!=string.Empty){
			if(tileGenerated<presetQueue.Length){
				if(tileGenerated<presetQueue.IndexOf(',')){
					tileGenerated++;
					return puzzleTileValue [(presetQueue[tileGenerated-1]-'0')];
				}
			}
		}
		return puzzleTileValue[GetAllowedTilesWithBias ()];
    }

	/// <summary>
	/// One-shot tile id override set by QueueTile; -1 means none, and it is consumed by the next
	/// GetAllowedTilesWithBias call.
	/// </summary>
	int queueTile = -1;
	public void QueueTile(int newQueueTile){
		queueTile = newQueueTile;
	}

	/// <summary>
	/// Without a mission system, the pick is AdvanceRandom.Range over 0 and AllowedTiles(). A
	/// queued tile is clamped to 0–6 and used once. Otherwise the mission's only unfinished bread
	/// is favoured: when its id is within the allowed range, Unity's Random.Range(0,4)==0 picks it
	/// one time in four. Both the queued and the biased id pass through
	/// AdvanceRandom.CheckIfStraightRandom.
	/// </summary>
	int GetAllowedTilesWithBias(){
		if(engine.puzzleCanvas.missionSystem == null){
			return AdvanceRandom.Range(0, AllowedTiles ());
		}
		int selectTile = 0;
		if(queueTile!=-1){
			if(queueTile<0){
				queueTile=0;
			}
			if(queueTile>6){
				queueTile=6;
			}
			selectTile = queueTile;
			queueTile=-1;
			return AdvanceRandom.CheckIfStraightRandom(selectTile,0,AllowedTiles ());
		}
		int onlyTile = engine.puzzleCanvas.missionSystem.GetOnlyBreadNotFinished ();
		bool newMissionBias = true;
		if(newMissionBias && onlyTile>=0 && onlyTile<AllowedTiles() && UnityEngine.Random.Range(0,4)==0){
			return AdvanceRandom.CheckIfStraightRandom(onlyTile,0,AllowedTiles ());
		}else{
			selectTile = AdvanceRandom.Range(0, AllowedTiles ());
			return selectTile;
		}
	}

	/// <summary>
	/// Places a piece directly at a given row, with no gate or game-over checks. Bad columns, a
	/// null value or a refused SetTile are ignored, and a placed piece is snapped to its cell.
	/// </summary>
	public void SetTileForce(int columnId, int rowId, PuzzleTileValue tileValue, bool inverted){
		if(columnId<0){
			return;
		}
		if(columnId>=puzzleColumn.Length){
			return;
		}
		if(tileValue==null){
			return;
		}
		PuzzleTileValue newTileValue = puzzleColumn[columnId].SetTile (rowId, tileValue);
		if(newTileValue==null){
			return;
		}
		newTileValue.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Like SetTileForce, but with the first-populate flag on SetTile. On a jelly mission every
	/// placed piece becomes Jelly; otherwise only rows 0 and 1 take the mission's bread type.
	/// </summary>
	public void SetTileForceFirstPopulate(int columnId, int rowId, PuzzleTileValue tileValue, bool inverted, bool jellyStart){
		if(columnId<0){
			return;
		}
		if(columnId>=puzzleColumn.Length){
			return;
		}
		if(tileValue==null){
			return;
		}
		PuzzleTileValue newTileValue = puzzleColumn[columnId].SetTile (rowId, tileValue, true);
		if(newTileValue==null){
			return;
		}
		newTileValue.transform.localPosition = Vector3.zero;
		if(engine.puzzleCanvas.missionSystem!=null && engine.puzzleCanvas.missionSystem.HasJelly()){
			newTileValue.SetBreadType(BreadType.Jelly);
		}else{
			if(rowId<2){
				SetBreadToMission (newTileValue);
			}
		}
	}

	/// <summary>
	/// A mission needing both Jelly and Chocolate gets either one with even odds; with only one of
	/// them that type is used, and with neither the bread stays Normal.
	/// </summary>
	public void SetBreadToMission(PuzzleTileValue newTile){
		if(engine.puzzleCanvas.missionSystem==null){
			return;
		}
		BreadType breadType = BreadType.Normal;

		if(engine.puzzleCanvas.missionSystem.HasJelly() && engine.puzzleCanvas.missionSystem.HasChocolate()){
			if(UnityEngine.Random.Range (0, 2)==0){
				breadType = BreadType.Jelly;
			}else{
				breadType = BreadType.Chocolate;
			}
		}else{
			if(engine.puzzleCanvas.missionSystem.HasJelly()){
				breadType = BreadType.Jelly;
			}
			if(engine.puzzleCanvas.missionSystem.HasChocolate()){
				breadType = BreadType.Chocolate;
			}
		}
		newTile.SetBreadType(breadType);
	}
	/// <summary>
	/// Adds the piece to the column and starts it falling. The final local position keeps the
	/// tile's own world y plus 10 (3 in VS), with x set to 0. It returns false when the column's
	/// AddTile returns null.
	/// </summary>
	public bool AddTileForce(int columnId, PuzzleTileValue tileValue,bool inverted)
	{
		PuzzleTileValue newTile = puzzleColumn[columnId].AddTile(tileValue,inverted);
        if(newTile == null){
            return false;
        }
		newTile.SetFinishedFalling(false);
		Vector3 newPos = puzzleStack.puzzleTile[0].transform.position;
		newPos.y = newTile.transform.position.y;
        newTile.transform.position = newPos;
		newPos = newTile.transform.position;
		newPos.x = 0;
		if(engine.GetGameType() == PuzzleGameType.VS){
			newPos.y+=3;
		}else{
			newPos.y+=10;
		}
        newTile.transform.localPosition = newPos;
        newTile.transform.localScale = new Vector3(1,1,1);
        newTile.transform.localRotation = Quaternion.Euler(270,0,0);
		if(!populatingStack){
			ParticleLibrary.CreateParticle("Start", puzzleStack.puzzleTile[0].gameObject);
		}

		newTile.SetMoveParticle(true,50);
		newTile.SetMoveParticleTrail(true,1);
		return true;
    }

	/// special function
	public PuzzleTileValue AddTileForceCustomPlacement(int columnId, PuzzleTileValue tileValue, bool inverted, Vector3 position)
	{
		PuzzleTileValue newTile = puzzleColumn[columnId].AddTile(tileValue,inverted);
		if(newTile == null){
			return null;
		}
		newTile.SetFinishedFalling(false);
		newTile.transform.position = position;
		newTile.transform.localScale = new Vector3(1,1,1);
		newTile.transform.localRotation = puzzleStack.puzzleTile[0].transform.localRotation;
		newTile.transform.localRotation = tileValue.transform.localRotation;
		if(!populatingStack){
			ParticleLibrary.CreateParticle("Start", newTile.gameObject);
		}
		return newTile;
	}

	/// <summary>
	/// True both when drops are allowed (0) and while confirmations are pending (positive); false
	/// only when blocked (-1).
	/// </summary>
	public bool TileAddAllowedNotYetConfirmed(){
		if(allowTileAdd >= 0){
			return true;
		}
		return false;
	}
	
	public bool TileAddAllowed(){
		if(allowTileAdd == 0){
			return true;
		}
		return false;
	}
	private Vector3 popupPosition = Vector3.zero;
	/// <summary>
	/// Steps the gate once per call, and only while it is positive. On reaching 0 it updates the
	/// special bread and the customer attack and clears the per-cell destroyed flags. From
	/// AllowTileAdd(true) (3), Update needs three checked frames to reopen drops. A second special
	/// update runs when the destroy countdown is at 1 or less.
	/// </summary>
	private void ConfirmTileAllowed(){
		if(allowTileAdd > 0){
			allowTileAdd--;
			if(allowTileAdd == 0){
                UpdateSpecialBreadSystem();
                if(countDownTillSpecialDestroy <= 1){
                    updateSpecialBread = true;
                    UpdateSpecialBreadSystem();
                }
				if(customerAttackSystem!=null){
					customerAttackSystem.UpdateMove();
				}
				ForceConfirmTileAllowed();
			}
		}
	}

	public void ForceConfirmTileAllowed(){
		allowTileAdd = 0;
		CleanUpVariables ();
	}

	/// <summary>
	/// Clears the destroyed flag on every board cell; ForceConfirmTileAllowed runs this whenever it
	/// opens the gate.
	/// </summary>
	public void CleanUpVariables(){
		for(int i=0;i<puzzleColumn.Length;i++){
			for(int j=0;j<puzzleColumn[i].puzzleTile.Length;j++){
				puzzleColumn[i].puzzleTile[j].destroyed = false;
			}
		}
	}
		
	public bool NotAllowTile(){
		return (allowTileAdd == -1);
	}

	public void AllowTileAdd(bool value){
		if(value==true){
			allowTileAdd = 3; //With the drum move
		}else{
			allowTileAdd = -1;
		}
	}

	public void NextTutorialMission(){
		if(engine.mapMissionSystem){
			engine.currentTutorialId++;
			engine.mapMissionSystem.AdvanceMission("Tutorial/"+engine.currentTutorialId);
		}
	}

	/// <summary>
	/// When a map mission and a tutorial prefab exist, hides the alert and spawns the tutorial
	/// popup under the in-game HUD. The popup gets unit scale and a zero anchor, and it is
	/// registered as the current tutorial. The board is restarted either way.
	/// </summary>
	public void NoobLose(){
		if(engine.mapMissionSystem && engine.tutorialObject)
		{
			if(alertVignette != null){
				alertVignette.gameObject.SetActive(false);
				if(mainCharacter != null){
					mainCharacter.IsLosing(false);
				}
			}
			Debug.LogError ("noob lose");
			GameObject newPopup = Instantiate(engine.tutorialObject);
			newPopup.transform.SetParent(engine.mapMissionSystem.InGameHud.transform);
			newPopup.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
			newPopup.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,0,0);
			newPopup.SetActive(true);
			newPopup.GetComponent<TutorialScript>().OpenTutorial();
			engine.comboPopupSystem.readyPopup.ComboEnded ();
			engine.comboPopupSystem.tutorialPopup = newPopup.GetComponent<TutorialScript>();
		}
		RestartGame();
	}

	public void RestartGame(){
		PopulateStack();
	}

	public void PopulateStack()
    {
		PopulateStack(false);
	}

	/// <summary>
	/// Rebuilds the board and the queue. A fresh start resets the timer and the score. A revive
	/// gives back 60 seconds of elapsed mission time, never below 0: 100 elapsed becomes 40, and 45
	/// becomes 0.
	/// </summary>
	public void PopulateStack(bool missionRevive){
		Debug.LogError ("populate");
		if(!missionRevive){
			missionTimeLimit = 0;
			engine.SetScore(0);
		}else{
			missionTimeLimit -= 60;
			if(missionTimeLimit < 0){
				missionTimeLimit = 0;
			}
		}
		engine.engineGameOver.ChangeGameOverState(GameOverState.Null);
		pushMover.ResetTable();
		populatingStack = true;
		if(engine.IsTutorial ()){
		}else{
			LoadResumeGame ();
		}
		// Only a fresh EndlessLift start loads the player's current mission set, and only outside
		// test mode and before any tutorial id is set.
		if(!missionRevive && engine.GetGameType() == PuzzleGameType.EndlessLift && engine.mapMissionSystem != null){
			if(MissionSystem.testMode){
				engine.mapMissionSystem = null;
			}else{
				if(engine.currentTutorialId <=0){
					engine.mapMissionSystem.LoadMissionSet (PlayerInfo.Instance.PlayerCurrentMission);
				}
			}
		}

		puzzleSaveSystem.ResumeSavedGame();
		// The board is filled randomly on an initialised game or when no preset pieces exist,
		// after the saved game has been resumed.
		if(engine.initGame || !puzzleSaveSystem.HasPresetPieces()){
			puzzleRandomizer.PopulateEmptyTable();
		}
		if(engine.GetGameType() == PuzzleGameType.VS && !engine.isComputer){
			engine.puzzlerEngineList.SetVSPresetCanvas(puzzleSaveSystem.GetCanvasStringData());
		}
		if(puzzleScoreCrowd!=null){
			puzzleScoreCrowd.UpdateCrowd();
		}

        int onlyTileId = -1;
        if(missionSystem != null){
            onlyTileId = missionSystem.GetOnlyBreadNotFinished();
        }

        // The queue is filled in order. The first slot becomes the mission's only unfinished
        // bread, if there is one. The next slots below index 3 copy tile ids from the tops of
        // random columns and feed them to AdvanceRandom. The rest are random. For example, with
        // onlyTileId 2: slot 0 is id 2, slots 1 and 2 come from the board, and slots 3 and up are
        // random.
        bool setOnce=true;
		for(int i=0;i<puzzleStack.puzzleTile.Length;i++)
        {
            if(setOnce && onlyTileId >= 0){
                puzzleStack.SetTile(i, puzzleTileValue[onlyTileId]);
                setOnce = false;
            }else{
				if(i < 3){
					int upcomingTileId = GetUpcomingFirstStacks();
					AdvanceRandom.UpdateStraightRandom (upcomingTileId);
					puzzleStack.SetTile(i, puzzleTileValue[upcomingTileId]);
				}else{
					puzzleStack.SetTile(i, GetRandomPuzzle ());
				}
            }
		}
		UpdateBigGhost();

		populatingStack = false;
		puzzleTileHolder.UpdatePreview(puzzleStack.puzzleTile[0].tileValue.bun.image.texture);
	}

	public void UpdateBigGhost(){
		if(bigGhostObject!=null)
		{
			bigGhostObject.ShowBun(puzzleStack.puzzleTile[0].tileValue.tileId);
		}
		if(upcomingGhostCursor!=null)
		{
			upcomingGhostCursor.ghosting.animator.SetTrigger("Refresh");
		}
	}

	public void PullTiles(){
		for(int i=0;i<puzzleColumn.Length;i++){
			puzzleColumn[i].PullTiles();
		}
	}

	/// <summary>
	/// Destroys the piece in the last cell of each non-empty column and reports whether any were
	/// found.
	/// </summary>
	public bool RemoveAndScoreAllTopTiles(){
		bool anyTile=false;
		for(int i=0;i<puzzleColumn.Length;i++){
			if(!puzzleColumn[i].IsEmpty()){
				PuzzleTileValue puzzleValue = puzzleColumn[i].puzzleTile[puzzleColumn[i].puzzleTile.Length-1].tileValue;
				if(puzzleValue!=null){
					DestroySpecificTile (puzzleValue);
					anyTile=true;
				}
			}
		}
		return anyTile;
	}

	public bool RemoveAndScoreAllTopTilesHighest(){
		bool anyTile=false;
		// Works on the row just under the highest reached height and does nothing when that row is
		// below PossibleHighestLowestTile.
		int highestRow = GetHighestRowReached()-1;
		if(highestRow<PossibleHighestLowestTile()){
			return false;
		}
		for(int i=0;i<puzzleColumn.Length;i++){
			if(!puzzleColumn[i].IsEmpty()){
				PuzzleTileValue puzzleValue = puzzleColumn[i].puzzleTile[highestRow].tileValue;
				if(puzzleValue!=null){
					if(missionSystem!=null){
						if(puzzleValue.IsBreadType(BreadType.Jelly)){
							missionSystem.GenericScoreUpdate (MissionType.Jelly, 1);
						}else if(puzzleValue.IsBreadType(BreadType.Chocolate)){
							missionSystem.GenericScoreUpdate (MissionType.Chocolate, 1);
						}
						missionSystem.SellScoreUpdate (1, puzzleValue.tileId);//sell for mission
					}
					DestroySpecificTile (puzzleValue);
					anyTile=true;
				}
			}
		}
		return anyTile;
	}

	/// <summary>
	/// During a special, finishing every mission sets superWin and shows the pre-finish popup once.
	/// </summary>
	public void CheckIsMissionDuringSuper(){
		if(IsSpecialActivated ()){
			if(engine.mapMissionSystem!=null){
				if(engine.mapMissionSystem.CheckIfAllIsDone()){
					superWin = true;
					engine.comboPopupSystem.ShowBeforeMissionFinish();
					engine.mapMissionSystem.hasPopupedThanks = true;
				}
			}
		}
	}

	/// <summary>
	/// Pushes every even column first and then every odd one.
	/// </summary>
	public void PushTilesWithVoid(){
		for(int i=0;i<puzzleColumn.Length;i+=2){
			puzzleColumn[i].PushTilesBelowBeforeAdd();
		}
		for(int i=1;i<puzzleColumn.Length;i+=2){
			puzzleColumn[i].PushTilesBelowBeforeAdd();
		}
	}

	/// <summary>
	/// Raises the board by one row. A full column ends the game before anything moves. The push
	/// still happens when AllowTileAddBelow is off, but no new row is added. New bottom pieces are
	/// chosen per column to avoid matching their neighbours, odd columns first.
	/// </summary>
	public void AddTilesBelow(){
		if(AColumnIsFull()){
			GameOver();
			return;
		}
		PushTilesWithVoid();
		if(!AllowTileAddBelow){
			return;
		}
		for(int i=1;i<puzzleColumn.Length;i+=2){
			puzzleColumn[i].AddTilesBelowAfterPush(puzzleTileValue [puzzleRandomizer.GetRandomPuzzleNoSimilarAround(i,0)]);
		}
		for(int i=0;i<puzzleColumn.Length;i+=2){
			puzzleColumn[i].AddTilesBelowAfterPush(puzzleTileValue [puzzleRandomizer.GetRandomPuzzleNoSimilarAround(i,0)]);
		}
		for(int i=0;i<puzzleColumn.Length;i++){
			if(puzzleColumn[i].IsFull()){
				// A column made full by the push gets a hit particle on its second-to-last cell.
				ParticleLibrary.CreateParticle("hit", puzzleColumn[i].puzzleTile[puzzleColumn[i].puzzleTile.Length-2].gameObject);
			}
		}
		LightBottomBreads ();
	}

	public void DoFullTopPushParticle(){
		for(int i=0;i<puzzleColumn.Length;i++){
			ParticleLibrary.CreateParticle("hit", puzzleColumn[i].puzzleTile[puzzleColumn[i].puzzleTile.Length-1].gameObject);
		}
	}

	public void DoBottomPushParticle(){
		for(int i=0;i<puzzleColumn.Length;i++){
			// The >= 2 test keeps the index from going negative; the particle goes two rows below
			// the lowest playable row.
			if(PossibleHighestLowestTile() >= 2 && puzzleColumn[i].puzzleTile[PossibleHighestLowestTile()-2] != null){
				ParticleLibrary.CreateParticle("Speed Boost", puzzleColumn[i].puzzleTile[PossibleHighestLowestTile()-2].gameObject);
			}
		}
	}
	public void LightBottomBreads(){
		for(int i=0;i<puzzleColumn.Length;i++){
			// Lights the lowest playable row of each column: row 0 normally, row 2 in VS and
			// EndlessLift.
			if(puzzleColumn[i].puzzleTile[PossibleHighestLowestTile()-1] != null){
				puzzleColumn[i].puzzleTile[PossibleHighestLowestTile()-1].TouchGlow (0);
			}
		}
	}

	public string GetCollectParticle(){
		if(runningCombo>=1){
			return "collect2";
		}else{
			return "collect";
		}
	}

	public void AddTilesBelowColumn(int column){
		if(AColumnIsFull()){
			GameOver();
			return;
		}
		puzzleColumn[column].PushTilesBelowBeforeAdd();
		puzzleColumn[column].AddTilesBelowAfterPush(puzzleTileValue [puzzleRandomizer.GetRandomPuzzleNoSimilarAround(column,0)]);
	}

	/// <summary>
	/// True when any full-stack countdown display is active in the hierarchy; AddScore uses this to
	/// flag a close call.
	/// </summary>
	public bool AColumnUsedToBeFull(){
		for(int i=0;i<puzzleStackFullLoseCounter.Length;i++){
			if(puzzleStackFullLoseCounter[i].gameObject.activeInHierarchy){
				return true;
			}
		}
		return false;
	}

	public bool AColumnIsFull(){
		for(int i=0;i<puzzleColumn.Length;i++){
			if(puzzleColumn[i].IsFull()){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when any column's GetHighestTile reports -1, which is the same test AllColumnIsFull
	/// applies to every column.
	/// </summary>
	public bool AColumnTouchTheTop(){
		for(int i=0;i<puzzleColumn.Length;i++){
			if(puzzleColumn[i].GetHighestTile(false) == -1){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Highest GetHighestTileNoNegativeNoDontCheck value across columns; cells flagged dontCheck
	/// are left out by that call.
	/// </summary>
	public int GetHighestRowReached(){
		int id = 0;
		int highest = puzzleColumn[0].GetHighestTileNoNegativeNoDontCheck (false);
		for(int i=1;i<puzzleColumn.Length;i++){
			if(puzzleColumn[i].GetHighestTileNoNegativeNoDontCheck (false) > highest){
				highest = puzzleColumn[i].GetHighestTileNoNegativeNoDontCheck (false);
				id = i;
			}
		}
		return highest;
	}
	/// <summary>
	/// Index of the tallest column; ties keep the lower index, because only a strictly greater
	/// height replaces it.
	/// </summary>
	public int GetHighestColumn(){
		int id = 0;
		int highest = puzzleColumn[0].GetHighestTileNoNegative (false);
		for(int i=1;i<puzzleColumn.Length;i++){
			if(puzzleColumn[i].GetHighestTileNoNegative (false) > highest){
				highest = puzzleColumn[i].GetHighestTileNoNegative (false);
				id = i;
			}
		}
		return id;
	}
	public bool AColumnIsHalfFull(){
		for(int i=0;i<puzzleColumn.Length;i++){
			if(puzzleColumn[i].IsHalfFull()){
				return true;
			}
		}
		return false;
	}

	public bool AColumnIsNearFull(){
		for(int i=0;i<puzzleColumn.Length;i++){
			if(puzzleColumn[i].IsNearFull()){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Returns the smallest height itself, not a column index.
	/// </summary>
	public int GetLowestColumn(){
		int lowest = puzzleColumn[0].GetHighestTileNoNegative (false);
		for(int i=1;i<puzzleColumn.Length;i++){
			if(puzzleColumn[i].GetHighestTileNoNegative (false) < lowest){
				lowest = puzzleColumn[i].GetHighestTileNoNegative (false);
			}
		}
		return lowest;
	}

	public bool AllColumnIsFull(){
		for(int i=0;i<puzzleColumn.Length;i++){
			if(puzzleColumn[i].GetHighestTile(false) != -1){
				return false;
			}
		}
		return true;
	}

	public bool AllColumnIsEmpty(){
		for(int i=0;i<puzzleColumn.Length;i++){
			if(!puzzleColumn[i].IsEmpty()){
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// True when any of the up to eight neighbours of an occupied cell holds the same PuzzleTile
	/// tileId; an empty cell returns false at once.
	/// </summary>
	public bool HasPairTileNear(int column, int row){
		if(!puzzleColumn[column].HasTile(row)){
			return false;
		}
		for(int offsetColumn=-1;offsetColumn<=1;offsetColumn++){
			int findColumn = (column+offsetColumn);
			if(findColumn<0){
				continue;
			}
			if(findColumn >= puzzleColumn.Length){
				continue;
			}
			for(int offsetRow=-1;offsetRow<=1;offsetRow++){
				if(row+offsetRow<0){
					continue;
				}
				if(row+offsetRow >= puzzleColumn[findColumn].puzzleTile.Length){
					continue;
				}
				if(offsetColumn==0 && offsetRow == 0){
					continue;
				}
				if(!puzzleColumn[findColumn].HasTile(row+offsetRow)){
					continue;
				}
				if(puzzleColumn[column].puzzleTile[row].tileId ==
					puzzleColumn[findColumn].puzzleTile[row+offsetRow].tileId){
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Looks for a matching pair in direction (x,y) that would form three with (fromX,fromY). It
	/// first compares the cells one and two steps along that direction; then it compares the cell
	/// one step along with the cell one step back, which puts the origin in the middle. Any
	/// out-of-range or empty cell returns -1, including in the first pair, so the middle case is
	/// only reached when both forward cells exist. On a three-column board, from column 1 in
	/// direction (1,0), the board edge stops the search before column 0 is compared.
	/// </summary>
	public int HasMatchFrom(int fromX, int fromY, int x, int y){
		//? X 0
		if(x==0 && y==0){
			return -1;
		}

		int xPlus = fromX+x;
		int xPlusPlus = fromX+x+x;
		int xMinus = fromX-x;

		int yPlus = fromY+y;
		int yPlusPlus = fromY+y+y;
		//0 ? X
		if(xPlus<0){
			return -1;
		}
		if(xPlusPlus<0){
			return -1;
		}
		if(xPlus>=puzzleColumn.Length){
			return -1;
		}
		if(xPlusPlus>=puzzleColumn.Length){
			return -1;
		}
		if(yPlus<0){
			return -1;
		}
		if(yPlusPlus<0){
			return -1;
		}
		if(yPlus>=puzzleColumn[xPlus].puzzleTile.Length){
			return -1;
		}
		if(yPlusPlus>=puzzleColumn[xPlusPlus].puzzleTile.Length){
			return -1;
		}
		if(!puzzleColumn[xPlus].HasTile(yPlus)){
			return -1;
		}
		if(!puzzleColumn[xPlusPlus].HasTile(yPlusPlus)){
			return -1;
		}
		if(puzzleColumn[xPlus].puzzleTile[yPlus].tileValue.tileId ==
			puzzleColumn[xPlusPlus].puzzleTile[yPlusPlus].tileValue.tileId){
			return puzzleColumn[xPlus].puzzleTile[yPlus].tileValue.tileId;
		}
		//X ? 0
		int yMinus = fromY-y;
		if(xMinus<0){
			return -1;
		}
		if(xMinus>=puzzleColumn.Length){
			return -1;
		}
		if(yMinus<0){
			return -1;
		}
		if(yMinus>=puzzleColumn[xMinus].puzzleTile.Length){
			return -1;
		}
		if(!puzzleColumn[xMinus].HasTile(yMinus)){
			return -1;
		}
		if(puzzleColumn[xPlus].puzzleTile[yPlus].tileValue.tileId ==
			puzzleColumn[xMinus].puzzleTile[yMinus].tileValue.tileId){
			return puzzleColumn[xPlus].puzzleTile[yPlus].tileValue.tileId;
		}
		return -1;
	}

	/// <summary>
	/// Every column's animation is advanced each call; the loop does not stop at the first column
	/// that is still animating.
	/// </summary>
	private bool CheckIfAnimating()
	{
		bool anyAnimation = false;
		for(int i=0;i<puzzleColumn.Length;i++){
			if(puzzleColumn [i].UpdateAnimations()){
				anyAnimation = true;
			}
		}
		return anyAnimation;
	}

	/// <summary>
	/// Moves the value object and the cell references from one cell to another, keeping its local
	/// position. An empty source does nothing.
	/// </summary>
	public void MoveTileTo(int fromColumn, int fromRow, int toColumn, int toRow){
		if(puzzleColumn[fromColumn].puzzleTile[fromRow].tileValue == null){
			return;
		}
        PuzzleTileValue movingTile = puzzleColumn[fromColumn].puzzleTile[fromRow].tileValue;
		if(movingTile != null){
			movingTile.transform.parent = puzzleColumn[toColumn].puzzleTile[toRow].transform;
			movingTile.transform.localScale = new Vector3(1,1,1);
			puzzleColumn[fromColumn].puzzleTile[fromRow].tileValue = null;
			puzzleColumn[toColumn].puzzleTile[toRow].tileValue = movingTile;
		}
	}

	public bool PuzzleAlreadyChecked(){
		return puzzleAlreadyChecked;
	}

	public void SetPuzzleNotChecked(){
		puzzleAlreadyChecked = false;
	}

	/// <summary>
	/// Alternates between checking and settling. A call that finds a match returns true and sets
	/// alreadyChecked. The next call, once the destroy animations finish, settles the tiles, marks
	/// the game unsaved and returns false. The call after that checks again, so chain matches are
	/// found.
	/// </summary>
	public bool CheckPuzzle()
	{
		if(!IsTileDestroyAnimationFinished()){
			return false;
		}
		if(alreadyChecked){
			alreadyChecked = false;
			AnimateFinishedTiles();
			puzzleSaveSystem.GameIsSaved(false);
			return false;
		}
		puzzleAlreadyChecked = true;
        if (puzzleChecker.CheckPuzzle())
        {
            alreadyChecked = true;
			if(puzzleScoreCrowd != null){
				puzzleScoreCrowd.EnergizeCrowd();
			}
            return true;
        }
        return false;
	}

	/// <summary>
	/// Runs CheckTile on every cell, column by column, but only after the destroy animations
	/// finish.
	/// </summary>
	private void AnimateFinishedTiles(){
		if(!IsTileDestroyAnimationFinished()){
			return;
		}
		for(int i=0;i<puzzleColumn.Length;i++){
			for(int j=0;j<puzzleColumn[i].puzzleTile.Length;j++){
				puzzleColumn[i].CheckTile(j);
			}
		}
	}
	public void CleanUp()
	{
		for(int i=0;i<puzzleColumn.Length;i++){
			puzzleColumn[i].TileCleanUp();
		}
	}
    public void PushTiles(int column,bool invert){
        puzzleColumn[column].PushTiles(invert);
    }

	/// <summary>
	/// Lowest playable row: 3 in VS and EndlessLift, 1 otherwise.
	/// </summary>
	public int PossibleHighestLowestTile(){
		if(engine.GetGameType() == PuzzleGameType.VS){
			return 3;
		}
		if(engine.GetGameType() == PuzzleGameType.EndlessLift){
			return 3;
		}
		return 1;
	}

	/// <summary>
	/// Only columns 0 to 2 are examined, so the board needs at least three columns.
	/// </summary>
	public bool IsScreenBlank(){
		int highestRow = PossibleHighestLowestTile();
		if(puzzleColumn[0].GetHighestTileNoNegative(false) < highestRow){
			if(puzzleColumn[1].GetHighestTileNoNegative(false) < highestRow){
				if(puzzleColumn[2].GetHighestTileNoNegative(false) < highestRow){
					return true;
				}
			}
		}
		return false;
	}

    public bool NeedMoreTiles(){
		return false;
    }

	/// <summary>
	/// Coroutine: ends the game one second after it starts.
	/// </summary>
	public IEnumerator TutorialGameOver(){
		yield return new WaitForSeconds(1);
		ForceGameOver();
	}
	void LateUpdate () {
		// Frame countdown set to 10 by ConfirmMissionGoalGet; once it drops below 0,
		// sellManyUpdated is cleared and the counter rests at 0.
		sellUpdateDelay--;
		if(sellUpdateDelay<0){
			if(missionSystem!=null){
				missionSystem.sellManyUpdated = false;
			}
			sellUpdateDelay = 0;
		}
    }
	/// <summary>
	/// Refreshes the timer display every frame until the game starts. The game starts once the
	/// tutorial, ready and order popups have finished and no popup is visible; the table opens
	/// once.
	/// </summary>
	private void CheckIfGameStart(){
		if(gameStarted){
			return;
		}
		UpdateMissionTimeLimitForce();
		if(engine.comboPopupSystem.tutorialPopup != null){
			if(!engine.comboPopupSystem.tutorialPopup.IsFinished()){
				return;
			}
		}
		if(engine.comboPopupSystem.readyPopup!=null){
			if(!engine.comboPopupSystem.readyPopup.HasEnded()){
				return;
			}
		}
		if(engine.comboPopupSystem.orderBeforeCompletePopup!=null){
			if(!engine.comboPopupSystem.orderBeforeCompletePopup.HasEnded()){
				return;
			}
		}
		if(engine.comboPopupSystem.IsPopupVisible()){
			return;
		}
		gameStarted = true;
		if(table!=null){
			table.OpenTable();
		}
	}
    /// <summary>
    /// Does nothing until the engine reports initGame. While any column animates, the game timer
    /// pauses only during a combo. When all columns are idle, a match check runs. If no match is
    /// found, the board is lost once a check has run, no combo is running and every column is full.
    /// </summary>
    void Update () {
		if(!engine.initGame){
			return;
		}
		GameTimeLimit.Pause = false;
		if(CheckIfAnimating()){
			if(runningCombo>0){
				GameTimeLimit.Pause = true;
			}
		}else{
			if(!CheckPuzzle()){
				if(TileAddAllowed()){
					if(puzzleScoreCrowd!=null){
						puzzleScoreCrowd.UpdateCrowd();
					}
					if(NeedMoreTiles()){
						AddTilesBelow();
					}
				}
            	if(puzzleAlreadyChecked && runningCombo == 0 && AllColumnIsFull()){
            	    GameOverLose ();
            	}
			}
		}
		// A queued game over waits for any special to finish, and the rest of the frame is skipped
		// until then.
		if(queueGameover){
			if(!IsSpecialActivated()){
				ForceGameOver();
			}
			return;
		}
		CheckIfGameStart();
		if(puzzlePieceDestroyer.UpdateAnimation()){
			CleanUp();
		}
		// The gate is stepped only after a check has run since the last drop.
		if(puzzleAlreadyChecked){
			ConfirmTileAllowed ();
		}
		if(MissionSystem.testMode){
			engine.mapMissionSystem = null;
		}else{
			if(engine.mapMissionSystem != null){
				engine.mapMissionSystem.CheckMissionWin();
			}
		}

		UpdateUpcomingTileColor ();
		UpdatePuzzleStackCounter();
	}

	/// <summary>
	/// The next piece is shown darkened whenever a drop would not be accepted: after the end,
	/// during a popup, while the gate is closed, during a combo, or right after a match.
	/// </summary>
	private void UpdateUpcomingTileColor(){
		bool darkenGhostStack = false;
		if(engine.HasEnded()){
			darkenGhostStack = true;
		}
		if(engine.comboPopupSystem.IsPopupVisible()){
			darkenGhostStack = true;
		}
		if(!engine.puzzleCanvas.TileAddAllowed()){
			darkenGhostStack = true;
		}
		if(engine.puzzleCanvas.runningCombo>0){
			darkenGhostStack = true;
		}
		if(alreadyChecked){
			darkenGhostStack = true;
		}
		puzzleStack.puzzleTile [0].dontCheck = darkenGhostStack;
	}

	/// <summary>
	/// A time loss is ignored during a special and never overwrites a win.
	/// </summary>
	public void GameOverLoseTime(){
		if(IsSpecialActivated()){
			return;
		}
		if(engine.engineGameOver.GetGameOverState()==GameOverState.Win){
			return;
		}
		engine.engineGameOver.ChangeGameOverState(GameOverState.LoseTime);
		GameOver ();
	}
	public void GameOverLose(){
		if(IsSpecialActivated()){
			return;
		}
		if(engine.engineGameOver.GetGameOverState()==GameOverState.Win){
			return;
		}
		engine.engineGameOver.ChangeGameOverState(GameOverState.Lose);
		GameOver ();
	}

	/// <summary>
	/// A win overwrites any earlier state, but it is ignored during a special.
	/// </summary>
	public void GameOverWin(){
		if(IsSpecialActivated()){
			return;
		}
		engine.engineGameOver.ChangeGameOverState(GameOverState.Win);
		GameOver ();
	}

	/// <summary>
	/// A customer attack only counts when the special system and its move both exist; otherwise
	/// this returns false at once.
	/// </summary>
	public bool IsSpecialActivated(){
		if(puzzleTileSpecialSystem == null){
			return false;
		}
		if(puzzleTileSpecialSystem.puzzleSpecialMove == null){
			return false;
		}
		if(customerAttackSystem != null && customerAttackSystem.customerAttack.isActivated){
			return true;
		}
		return puzzleTileSpecialSystem.puzzleSpecialMove.isActivated;
	}

	private bool debugLoseOn = false;
	/// <summary>
	/// -1 means a revive may still be offered; ClearTableReviveCancel sets 0 so the next
	/// ForceGameOver ends the game.
	/// </summary>
	private int attemptedRevive = -1;
	private bool noobLoseOn = true;
	/// <summary>
	/// queueGameover is set before the special check, so a game over during a special is carried
	/// out by Update after the special ends.
	/// </summary>
	public void GameOver(){
		if(engine.HasEnded()){
			return;
		}
		Debug.LogError("queueGameover()");
		queueGameover = true;
		if(IsSpecialActivated()){
			return;
		}
		if(engine.GetGameType() == PuzzleGameType.VS){
			ForceGameOver();
		}else{
			if(revivePopup && !revivePopup.activeSelf){
				engine.cameraSystem.GameoverShake ();
			}
			ForceGameOver();
		}
	}

	public void ClearTableReviveOkay(){
		attemptedRevive = -1;
		PopulateStack (true);
		debugLoseOn = false;
	}

	public void ClearTableReviveCancel(){
		attemptedRevive = 0;
		ForceGameOver();
	}

    /// <summary>
    /// Ends the game, unless a special still needs to resolve, in which case it returns at once.
    /// Outside VS, a tutorial or a zero-score game that is not a win restarts through NoobLose. A
    /// first loss with a revive popup shows that popup instead of ending. Otherwise the ghosts are
    /// hidden, stars are awarded for the elapsed mission time and the engine ends the round.
    /// </summary>
    public void ForceGameOver(){
		Debug.LogError("ForceGameOver()");
   	    if(engine.HasEnded()){
   	        return;
   	    }
		if(puzzleTileSpecialSystem!=null){
			if(puzzleTileSpecialSystem.CheckSpecial ()){
				return;
			}
			puzzleTileSpecialSystem.RemoveSpecialAll();
		}
        queueGameover = false;
		if(engine.GetGameType() != PuzzleGameType.VS){
			if(noobLoseOn && (engine.IsTutorial() || engine.score.currentScore==0)){
				if(engine.engineGameOver.GetGameOverState()!=GameOverState.Win){
					NoobLose ();
					return;
				}
			}
			if(revivePopup && attemptedRevive == -1 && engine.engineGameOver.GetGameOverState()!=GameOverState.Win){
				if(!revivePopup.activeSelf){
					revivePopup.SetActive(true);
				}
				return;
			}
		}
		
		ghostingObject.gameObject.SetActive(false);
		bigGhostObject.gameObject.SetActive(false);
				engine.tapEffect.ReleaseForce();
		if(missionSystem)
		{missionSystem.AwardStars(missionTimeLimit);
		}
		engine.PunishPlayer();
	}

	public void CheckStacksFall(){
		for(int i=0;i<puzzleColumn.Length;i++){
			puzzleColumn[i].CheckStacksFall();
		}
	}

	public void RandomFall(){
		RandomFall(0,2);
	}

	/// <summary>
	/// Unity's integer Random.Range excludes max, so RandomFall() drops 0 or 1 pieces per column,
	/// and an empty column that rolls 0 gets 2. Special columns are skipped.
	/// </summary>
	public void RandomFall(int min,int max){
		for(int i=0;i<puzzleColumn.Length;i++){
			if(puzzleColumn[i].isSpecial){
				continue;
			}
			int fallen = UnityEngine.Random.Range(min,max);
			if(fallen<=0){
				if(puzzleColumn[i].GetAmount()==0){
					fallen=2;
				}
			}
			for(int j=0;j<fallen;j++){
				RandomFallOnColumn (i);
			}
		}
	}

	/// <summary>
	/// Drops a random piece at a column's normal end when only that end has room, at its inverted
	/// end when only that end has room, and at either end when both do; a column with room at
	/// neither end is left alone.
	/// </summary>
	public void RandomFallOnColumn(int column){
		int presetId = AdvanceRandom.Range(0,4);
		bool inverted = false;
		bool topInverted = !(puzzleColumn[column].GetHighestTile(true) == -1);
		bool normalTopInverted = !(puzzleColumn[column].GetHighestTile(false) == -1);
		if(!normalTopInverted && !topInverted){
			return;
		}
		if(normalTopInverted && topInverted){
			inverted = (AdvanceRandom.Range(0,3)==0);
		}else if(normalTopInverted){inverted = false;
		}else if(topInverted){inverted = true;
		}
		AddTileForce(column, puzzleTileValue[presetId], inverted);
	}

	public PuzzleSaveSystem puzzleSaveSystem;
	/// <summary>
	/// Nothing is loaded when saving is off. An existing key fills presetPieces; a missing key is
	/// created with an empty value.
	/// </summary>
	public void LoadResumeGame(){
		if(puzzleSaveSystem.dontSave){
			return;
		}
		string getKey = "PausedPuzzleGameData";
		if(PlayerPrefs.HasKey(getKey)){
			presetPieces = PlayerPrefs.GetString(getKey);
		}else{
			PlayerPrefs.SetString(getKey, string.Empty);
		}
	}

	/// <summary>
	/// The special timer and the difficulty progress advance only when a combo actually ran;
	/// closeCallPush is cleared either way.
	/// </summary>
	public void ResetCombo(){
		if(runningCombo>0){
			UpdateSpecialBreadSystem();
			engineDifficultySystem.AdvanceLevelProgress();
		}
		runningCombo=0;
		closeCallPush = false;
	}

	public void AddCombo(){
		runningCombo++;
	}

	public void HoldBread(){
		if(mainCharacter!=null){
			mainCharacter.Pocket();
		}
		if(GameSettings.GetVoice()){
			GetComponent<AudioSource>().PlayOneShot(holdBreadSound,PlayVoice.volume+1);
		}
		UpdateBigGhost();
	}

	/// <summary>
	/// Plays the score feedback and pushes the board down. A push while a full-stack countdown is
	/// showing counts as a close call. The alert is hidden unless the mission is in its last five
	/// seconds.
	/// </summary>
	public void AddScore(int combinations, int score){
		if(table!=null){
			table.Happy();
		}
		if(bottomGuiAnimator!=null){
			bottomGuiAnimator.SetTrigger ("Score");
		}
		if(GameSettings.GetVoice()){
			GetComponent<AudioSource>().PlayOneShot(correctSound,PlayVoice.volume+1);
		}
		if(GameSettings.GetSound()){
			GetComponent<AudioSource>().PlayOneShot(correctSoundCrunch);
		}
		if(GameSettings.GetBread()){
			GetComponent<AudioSource>().PlayOneShot(correctSoundVariations[UnityEngine.Random.Range (0, correctSoundVariations.Length)]);
		}
		//Shake the camera
		engine.cameraSystem.Shake();
		if(pushMover!=null){
			if(AColumnUsedToBeFull()){
				closeCallPush = true;
			}
			if(!lastFiveSeconds && alertVignette!=null){
				alertVignette.gameObject.SetActive(false);
				if(mainCharacter!=null){
					mainCharacter.IsLosing(false);
				}
			}
			pushMover.PushDown();
		}
		engine.comboPopupSystem.PopupCombo(runningCombo, combinations);
		if(engine.GetGameType() == PuzzleGameType.VS){
			if(runningCombo>1){
				puzzleTileSpecialSystem.ActiveSpecial();
			}
			if(combinations>1){
				puzzleTileSpecialSystem.ActiveSpecial();
			}
		}
		if(missionSystem == null){
			return;
		}
		// Combination counts 1, 2 and 3 map to 3, 4 and 5, so the Combination mission step counts
		// a move that scores two or three lines; four or more map to 0 and are not counted.
		int combinationScore = 0;
		switch(combinations){
		case 1:
			combinationScore = 3;
			break;
		case 2:
			combinationScore = 4;
			break;
		case 3:
			combinationScore = 5;
			break;
		}
		if(combinations>1 && engine.GetGameType() == PuzzleGameType.VS){
			puzzleTileSpecialSystem.ActiveSpecial();
		}
		if(engine.HasEnded()){
			return;
		}
		if(missionSystem == null){
			return;
		}
		if(runningCombo>1){
			missionSystem.GenericScoreUpdate(MissionType.RunningCombo,1);
		}
		if(combinationScore>3){
			missionSystem.GenericScoreUpdate(MissionType.Combination,1);
		}
	}

	public AudioClip cashRegister;
	int sellUpdateDelay = 10;
	/// <summary>
	/// The register sound plays only when no goal has been confirmed in about the last ten frames,
	/// so a burst of sales plays it once.
	/// </summary>
	public void ConfirmMissionGoalGet(){
		if(sellUpdateDelay<=0){
			UIAudioLibrary.PlaySound (cashRegister);
		}
		sellUpdateDelay = 10;
		if(mainCharacter!=null){
			mainCharacter.Happy();
		}
	}

	/// <summary>
	/// Shows the remaining goal only when the mission score changed and no batch sale is being
	/// counted. For example, a goal of 500 at 320 shows "180 LEFT", with score formatting for Score
	/// missions. Reaching the goal shows the pre-finish popup instead, unless a special is active.
	/// </summary>
	public void PopUpMissionLeft(int missionScoreOld){
		if(missionSystem.sellManyUpdated){
			return;
		}
		if(missionScoreOld!=missionSystem.currentScore){
			int missionLeft = missionSystem.missionSet.scoreGoal - missionSystem.currentScore;
			if(missionLeft <= 0){
				if(!IsSpecialActivated()){
					engine.comboPopupSystem.ShowBeforeMissionFinish();
				}
			}else{
				if(missionSystem.ReturnCurrentMissionType() == MissionType.Score){
					engine.comboPopupSystem.PopupMissionLeft (ScoreText.ScoreConvert(missionLeft)+" LEFT");
				}else{
					engine.comboPopupSystem.PopupMissionLeft (missionLeft+" LEFT");
				}
				
			}
		}
	}

	/******************************************/
    /*********** PUZZLE METER *****************/
    /******************************************/
	public float GetFullRatio(){
		// Fill level from 0 to 1 above the lowest playable rows. Three columns of 10 cells with a
		// base of 3 give a maximum of 21; heights 5, 4 and 6 give 15−9 = 6, so 6/21 ≈ 0.29. The
		// filled value is clamped at 0.
		float currentHeight=0;
		float filledHeight=0;
		float maxHeight=0;
		for(int i = 0 ;i < puzzleColumn.Length;i++){
			maxHeight+=puzzleColumn[i].puzzleTile.Length;
			maxHeight-= PossibleHighestLowestTile();
			filledHeight-= PossibleHighestLowestTile();
		}

		for(int i = 0 ;i < puzzleColumn.Length;i++){
			filledHeight+=puzzleColumn[i].GetHighestTileNoNegative (false);
		}

		if(filledHeight<0){
			filledHeight=0;
		}
		return filledHeight/maxHeight;
	}
    /******************************************/

	public float liftSpeed = 1.5f;
	/// <summary>
	/// Seconds elapsed in the mission, counting up toward GetTimeLimit().
	/// </summary>
	float missionTimeLimit;
	public bool lastFiveSeconds = false;
	public AudioClip nearTimeLimitAudio;
	/// <summary>
	/// Seconds left on the full-stack countdown; -100 or below means it has not started.
	/// </summary>
	public float rollingPinTimeCount = -100f;

	public float GetCurrentMissionTime(){
		return missionTimeLimit;
	}

	/// <summary>
	/// The smaller of the mission time left and the full-stack countdown; without a mission only
	/// the countdown is returned.
	/// </summary>
	public float GetLowestTime(){
		if(missionSystem == null){
			return rollingPinTimeCount;
		}
		float lowestTime = GetTimeLimit() - missionTimeLimit;
		if(lowestTime > rollingPinTimeCount){
			lowestTime = rollingPinTimeCount;
		}
		return lowestTime;
	}

	public float GetTimeLimit(){
		return missionSystem.missionSet.limit;
	}

	private void LerpMissionTimeLimit(){
	}

	/// <summary>
	/// Lift speed falls by 0.03 per level down to 1.05 at level 15, then by 0.01 to 1.0 at level
	/// 20; higher levels stay at 1.0. Level 3 gives 1.41.
	/// </summary>
	public void UpgradeLiftSlowdown(int upgradeLevel){
		float[] lifts = new float[]{1.5f,1.47f,1.44f,1.41f,1.38f, 1.35f,1.32f,1.29f,1.26f,1.23f,1.2f,1.17f,1.14f,1.11f,1.08f,1.05f,
			1.04f,1.03f,1.02f,1.01f,1f};
		if(upgradeLevel>=lifts.Length){
			upgradeLevel=lifts.Length-1;
		}
		liftSpeed = lifts [upgradeLevel];
	}

	private int rollingPinTimeDefault=20;
	/// <summary>
	/// Countdown seconds are 10 plus 2 per level, up to 50 at level 20; level 5 gives the default
	/// 20.
	/// </summary>
	public void UpgradeRollingPinTime(int upgradeLevel){
		int[] rollingPins = new int[]{10,12,14,16,18, 20,22,24,26,28,30,32,34,36,38,
			40,42,44,46,48,50};
		if(upgradeLevel>=rollingPins.Length){
			upgradeLevel=rollingPins.Length-1;
		}
		rollingPinTimeDefault = rollingPins[upgradeLevel];
	}

	public float bonusRoundMultiplier = 1;
	/// <summary>
	/// Bonus multiplier is 1 plus 0.025 per level, up to 1.5. Level 4 gives 1.1, which DestroyTile
	/// turns into 110 points per tile after the round ends.
	/// </summary>
	public void UpgradeBonusRoundMultiplier(int upgradeLevel){
		float[] bonusMultiplier = new float[]{0f, 0.025f, 0.05f, 0.075f, 0.1f, 0.125f, 0.15f, 0.175f, 0.2f, 0.225f,
			0.25f, 0.275f, 0.3f, 0.325f, 0.35f, 0.375f, 0.4f, 0.425f, 0.45f, 0.475f, 0.5f};
		if(upgradeLevel>=bonusMultiplier.Length){
			upgradeLevel=bonusMultiplier.Length-1;
		}
		bonusRoundMultiplier = bonusMultiplier [upgradeLevel] + 1;
	}

	public DisableEnableUpgrade nextBreadUpgrade;
	/// <summary>
	/// Last queue slot shown to the player; AddNewStack hides the slots after it.
	/// </summary>
	private int nextBreadLevel=0;
	/// <summary>
	/// Level 1 shows one extra queued piece and any higher level shows two; level 0 leaves the
	/// current value unchanged.
	/// </summary>
	public void UpgradeNextBread(int upgradeLevel){
		if(upgradeLevel==1){
			nextBreadLevel = 1;
		}
		if(upgradeLevel>1){
			nextBreadLevel = 2;
		}
		Debug.Log("upgradeLevel "+upgradeLevel);
		nextBreadUpgrade.Upgrade(nextBreadLevel);
	}

	public float comboBonusMultiplier = 1;
	/// <summary>
	/// Same table as the bonus multiplier: 1 plus 0.025 per level, capped at 1.5.
	/// </summary>
	public void UpgradeComboBonusMultiplier(int upgradeLevel){
		float[] comboMultiplier = new float[]{0f, 0.025f, 0.05f, 0.075f, 0.1f, 0.125f, 0.15f, 0.175f, 0.2f, 0.225f,
			0.25f, 0.275f, 0.3f, 0.325f, 0.35f, 0.375f, 0.4f, 0.425f, 0.45f, 0.475f, 0.5f};
		if(upgradeLevel>=comboMultiplier.Length){
			upgradeLevel=comboMultiplier.Length-1;
		}
		comboBonusMultiplier = comboMultiplier [upgradeLevel] + 1;
	}

	public float scoreMultiplier = 1;
	/// <summary>
	/// 1 plus 0.025 per level, capped at 1.5; DestroyTile adds ten times this to each tile's
	/// points, so 1.5 adds 15.
	/// </summary>
	public void UpgradeScoreMultiplier(int upgradeLevel){
		float[] scoreMultiplierArr = new float[]{0f, 0.025f, 0.05f, 0.075f, 0.1f, 0.125f, 0.15f, 0.175f, 0.2f, 0.225f,
			0.25f, 0.275f, 0.3f, 0.325f, 0.35f, 0.375f, 0.4f, 0.425f, 0.45f, 0.475f, 0.5f};
		if(upgradeLevel>=scoreMultiplierArr.Length){
			upgradeLevel=scoreMultiplierArr.Length-1;
		}
		scoreMultiplier = scoreMultiplierArr [upgradeLevel] + 1;
	}

	/// <summary>
	/// Extra special moves: 0 at level 0, 2 at level 1, and 5 for any other value, including a
	/// negative one.
	/// </summary>
	public void UpgradeSpecialSkillAmount(int upgradeLevel){
		switch(upgradeLevel){
		case 0:
			specialSkillAmount = 0;
			break;
		case 1:
			specialSkillAmount = 2;
			break;
		default:
			specialSkillAmount = 5;
			break;
		}
	}

	/// <summary>
	/// Levels 0 to 3 map to 1.0, 1.1, 1.3 and 1.4; any other level gives 1.5.
	/// </summary>
	public void UpgradeRareMissionFrequency(int upgradeLevel){
		switch(upgradeLevel){
		case 0:
			rareMissionFrequency = 1f;
			break;
		case 1:
			rareMissionFrequency = 1.1f;
			break;
		case 2:
			rareMissionFrequency = 1.3f;
			break;
		case 3:
			rareMissionFrequency = 1.4f;
			break;
		default:
			rareMissionFrequency = 1.5f;
			break;
		}
	}

    public void BleepMissionTimeLimit(){
	}

	/// <summary>
	/// Before the game starts, the shown time is nudged by one second. Reverse counters show the
	/// elapsed time, and the others show the limit plus 1 minus that time. With a 60 second limit
	/// before the start, a reverse counter shows 1 and a normal one shows 60.
	/// </summary>
	public void UpdateMissionTimeLimitForce(){
		float missionTimeLimitCopy = missionTimeLimit;
		if(!gameStarted){
			missionTimeLimitCopy+=1;
		}
		for(int i=0;i<missionTimeLimitCounters.Length;i++){
			if(missionTimeLimitCounters[i]==null){
				continue;
			}
			if(missionTimeLimitCounters[i].reverse){
				missionTimeLimitCounters[i].UpdateText(missionTimeLimitCopy);
			}else{
				missionTimeLimitCounters[i].UpdateText(GetTimeLimit()+1-missionTimeLimitCopy);//Inverse
			}
		}
	}

	public bool closeCallPush = false;
	/// <summary>
	/// Advances the mission clock. The time keeps running during popups, specials, combos and
	/// closed drops, but a timeout ends the game only when none of these apply. At the limit, the
	/// clock is clamped and GameOverLoseTime waits until play is idle.
	/// </summary>
	public void UpdateMissionTimeLimit(){
		if(engine.HasEnded()){
			alertVignette.gameObject.SetActive(false);
			return;
		}
		if(engine.engineGameOver.GetGameOverState()!=GameOverState.Null){
			return;
		}
		if(engine.GetGameType() == PuzzleGameType.VS){
			return;
		}
		if(missionTimeLimitCounters.Length<=0){
			return;
		}
		bool counterMove = true;
		if(GetTimeLimit()<=0){
			return;
		}
		if(engine.comboPopupSystem.tutorialPopup != null){
			if(!engine.comboPopupSystem.tutorialPopup.IsFinished()){
				return;
			}
		}
		if(!engine.comboPopupSystem.readyPopup.HasEnded()){
			return;
		}
		if(!engine.comboPopupSystem.orderBeforeCompletePopup.HasEnded()){
			return;
		}
		if(engine.comboPopupSystem.IsPopupVisible()){
			//This is to lock it from the
			//End Game
			counterMove = false;
		}
		if(IsSpecialActivated ()){
			counterMove = false;//super
		}
		if(!TileAddAllowed ()){
			counterMove = false;
		}
		
		if(runningCombo>0){
			counterMove = false;
		}

		LerpMissionTimeLimit();
		missionTimeLimit += Time.deltaTime;
		bool gameOver = false;
		if(missionTimeLimit >= GetTimeLimit()){
			missionTimeLimit = GetTimeLimit();
			gameOver = true;
		}
		UpdateMissionTimeLimitForce();

		// Entering the last five seconds latches lastFiveSeconds once, shows the alert and plays
		// its voice if the alert was hidden.
		if(alertVignette!=null && GetTimeLimit() - missionTimeLimit <= 5){
			if(!lastFiveSeconds){
				lastFiveSeconds = true;
				if(alertVignette!=null && !alertVignette.gameObject.activeSelf){
					if(GameSettings.GetVoice()){
						GetComponent<AudioSource>().PlayOneShot(alertVignetteVoice, PlayVoice.volume + 1);
					}
				}
				if(alertVignette!=null){
					alertVignette.gameObject.SetActive(true);
				}
				if(mainCharacter!=null){
					mainCharacter.IsLosing(true);
				}
			}
		}
		if(!counterMove)
		{
			return;
		}
		if(gameOver){
			GameOverLoseTime();
		}
	}

	/// <summary>
	/// Runs the full-stack countdown each frame. The mission timer is updated first, so it advances
	/// even while this countdown is paused by a special, a popup, a combo or a closed drop.
	/// </summary>
	public void UpdatePuzzleStackCounter(){
		bool isAnyMove=false;
		for(int i=0;i<puzzleStackFullLoseCounter.Length;i++){
			if(puzzleStackFullLoseCounter[i].gameObject.activeInHierarchy){
				isAnyMove=true;
			}
		}

		if(engine.HasEnded()){
			if(alertVignette != null){
				alertVignette.gameObject.SetActive(false);
			}

			if(mainCharacter != null){
				mainCharacter.IsLosing(false);
			}
			return;
		}
		UpdateMissionTimeLimit();
		if(IsSpecialActivated ()){
			return;
		}
		if(engine.comboPopupSystem.IsPopupVisible()){
			return;
		}
		if(runningCombo>0){
			return;
		}
		if(!TileAddAllowed ()){
			return;
		}
		// With no countdown display active, or on first use, the count resets to the upgraded
		// default and the alert is cleared, unless the mission is in its last five seconds.
		if(rollingPinTimeCount <= -100 || !isAnyMove){
			rollingPinTimeCount = rollingPinTimeDefault;
			if(!lastFiveSeconds){
				if(alertVignette != null){
					alertVignette.gameObject.SetActive(false);
				}
				if(mainCharacter != null){
					mainCharacter.IsLosing(false);
				}
			}
			return;
		}
		if(!lastFiveSeconds){
			if(alertVignette != null){
				if(alertVignette!=null && !alertVignette.gameObject.activeSelf){
					if(GameSettings.GetVoice()){
						GetComponent<AudioSource>().PlayOneShot(alertVignetteVoice, PlayVoice.volume + 1);
					}
				}
				alertVignette.gameObject.SetActive(true);
			}

			if(mainCharacter != null){
				mainCharacter.IsLosing(true);
			}
		}
		rollingPinTimeCount -= Time.deltaTime;
		for(int i=0;i<puzzleStackFullLoseCounter.Length;i++){
			if(puzzleStackFullLoseCounter[i].gameObject.activeInHierarchy){
				puzzleStackFullLoseCounter[i].UpdateText(rollingPinTimeCount);
			}
		}
		// Running out only loses while a column is still full; otherwise the count is left below
		// zero until the displays go inactive and reset it.
		if(rollingPinTimeCount<=0){
			if(AColumnIsFull()){
				rollingPinTimeCount = 0;
				for(int i=0;i<puzzleStackFullLoseCounter.Length;i++){
					if(puzzleStackFullLoseCounter[i].gameObject.activeInHierarchy){
						puzzleStackFullLoseCounter[i].UpdateText(rollingPinTimeCount);
					}
				}
				GameOverLoseTime();
			}
		}
	}
}

/*
 * Runs a merge puzzle on a staggered grid: the player moves a piece, and when at least four
 * matching pieces gather around the target, they collapse into it at four times the value and
 * score size times value. Three parallel width-by-height arrays hold the state: board values,
 * walkable flags and Square views. Every mutation has to update all three together. Moves and
 * spawns push tiles onto a resolve queue that Update drains one entry per delay, and only once
 * pending spawns are placed; Resolve then either merges, re-queuing the merged tile so merges
 * chain, or adds a penalty batch of new pieces. Menus, fades, unlocks, achievements, timers and a
 * binary save file are driven from the same component through EndFadeIn, ChoseBoard and Save.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class Game : MonoBehaviour {


	//valeurs mise à jours save
	private int version = 7; //1 : original / 2 : 2.3.1 passage au 21 cells : limit 12, sauvegardes, retouche types aléatoires / 3:2.3.3 remixage materiels, sauvegarde / 4 : 2.3.5 retouche valeurs aléatoires / 5 : 2.4 remixe de tout / 6 : 3.0 réécriture du code pour viré les bugs / 7 : 4.2 refonte du level advenutral

	/// <summary>
	/// Set to this instance in Awake, so other components reach the running Game through it.
	/// </summary>
	public static Game control;

	// donnees presents dans l'editeur

	private BoardType boardType;
	/// <summary>
	/// Overwritten for every mode when a board is built. The arrays are indexed [x, y] with width
	/// as the first dimension, so loops over GetLength(0) walk columns.
	/// </summary>
	public int height = 9;
	public int width = 9;

	/// <summary>
	/// Every sound the game makes goes through this controller, and its mute flag is what Save and
	/// Load persist.
	/// </summary>
	public SoundController soundControl;

	public PlaySocial playSocial;
	
	/// <summary>
	/// Spacing used by the board builders: columns are physicSizeX apart, rows are two physicSizey
	/// apart, and odd columns are shifted by one physicSizey.
	/// </summary>
	public float physicSizeX = 1f;
	public float physicSizey  =1f;

	/// <summary>
	/// addCellTime separates single spawns in Update. resolveTime is the wait after the latest
	/// AddToResolve before the queue head is resolved.
	/// </summary>
	public float addCellTime = 0.12f;
	public float resolveTime = 0.25f;
	
	/// <summary>
	/// When set, CanLevel reports every board as open regardless of high scores.
	/// </summary>
	public bool unlockAll;
	public bool testAdvMode;
	public bool moveSounds;
	public bool circle;
	/// <summary>
	/// Cell codes: -1 is off the board and has no Square, 0 is empty, powers of two are numbered
	/// pieces, and 3, 5, 6, 7 and 9 are the specials listed in IsSpecial.
	/// </summary>
	private int[,] board;
	/// <summary>
	/// True only for empty cells. Path searches and area growth read it, so it must be set to false
	/// as soon as a cell is reserved, even before the piece arrives.
	/// </summary>
	private bool[,] walkable;
	/// <summary>
	/// Null wherever board holds -1, since no Square is instantiated there.
	/// </summary>
	private Square[,] squares;
	public GameObject squarePref;
	/// <summary>
	/// The piece the player tapped. GoTo moves it, and it is cleared to null once a move starts.
	/// </summary>
	private Square selectedSquare;
	
	//score du niveau en cours
	public int score;
	//score haut du niveau en cours
	public int highScore;
	//scores hauts de tout les niveaux : 0 : petite bordure, 1 : petite bordure cercle, 2 :grande bordure, 3 :grande bordure avec deux croix : retrait de 3 case sur le milieu, 4 : niveau quest, 5 : fast
	public int[] highScores;
	//niveau adv le plus haut
	public int advHighestLevel;
	
	//nombres de nouvelles cases a ajouter au plateau au tour suivant
	private int cellsToAdd;
	//Signale que le joueur ne peux plus controler le jeu
	private bool noControl;
	//Signal du prochain ajout de cellule en fonction du temps
	private float nextCell;
	//Case ou se rend la cellule selectionnee
	private Tile goingTo;
	//Figure a enregistrer lors du deplacement
	private int pendingFigure;

	//test visuel
	public bool showCoords;
	private bool isShowingCoords;

	public GameObject boardParentPref;
	public GameObject boutonsBoardPref;
	public GameObject modePref;
	public GameObject fxPref;
	public GameObject loaderPref;
	/// <summary>
	/// Created in ManageGameOver when a new high score is submitted; destroyed in ShowRanking or
	/// EndFadeIn.
	/// </summary>
	public GameObject currentLoader;

	public GameObject gameOverObj;
	public GameObject gameNewScoreObj;
	public GameObject highScoreObj;
	public GameObject askResetObj;
	public GameObject askBackObj;
	public GameObject boutonBackObj;
	public GameObject boutonRestartObj;

	public GameObject boutonHowToObj;
	public GameObject boutonCreditsObj;
	public GameObject titleObj;
	public GameObject boutonResetObj;
	public GameObject boutonBackModeObj;

	public GameObject socialBoutons;

	public GameObject boutonTutoCell;

	public UiScore uiScore;
	public UiHigh uiHigh;
	public Text highScoreT;

	public CloseOnTap tutoVoidCell;
	public CloseOnTap tutoDarkCell;
	public CloseOnTap tutoBrightCell;
	public CloseOnTap tutoStarCell;

	public MyInput input;
	public Camera cam;
	private GameObject boardParent;
	/// <summary>
	/// The menu or board-button prefab instance currently shown. It is destroyed and replaced each
	/// time another menu is instantiated.
	/// </summary>
	UiMover boutons;

	/// <summary>
	/// 0 means no layout cut. Values 1 to 3 select the holes in IsOutType and are saved as style 2
	/// + otherType.
	/// </summary>
	private int otherType;
	private UiMover currentUiMover;
	public UiMover smallMover;
	public UiMover largeMover;
	public UiMover specialMover;
	public UiMover questMover;
	public UiMover fastMover;
	
	//Attend la fin du message à l'utilisateur
	private bool waitingForMessage;

	/// <summary>
	/// After Awake, Load and GoReset, levels and save.levels point to the same array, so writes
	/// through either one reach the file on the next Save.
	/// </summary>
	Save save;

	//derniere infromation sur niveu save dans save
	private SaveBoard[] levels;
	//SaveBoard adv le plus rapide arrivé jusqu'ici
	private SaveBoard advLevel;

	//Transition a voir
	public UiFader uiFader;

	//temps avant réinit
	private float waitForRestart = float.PositiveInfinity;

	//niveau en cours
	private int advNoLevel = 1;

	//Couleurs des figures
	public Color[] colors;
	/// <summary>
	/// Indexed by GetFigureSprite: entries 0 to 11 for values 1 to 2048, entries 12 to 16 for the
	/// specials.
	/// </summary>
	public Sprite[] sprites;

	//Si j'ai deja quitter le jeu : evite la double sauvegarde
	private bool onMenu = true;
	/// <summary>
	/// Together with onMenu, this decides what EndFadeIn does when a fade completes: build a board
	/// or return to the start menu.
	/// </summary>
	private bool onLevel;

	/// <summary>
	/// Set after the first unlock on the current board, so CheckUnlocks is not run again until a
	/// new board is built.
	/// </summary>
	private bool unlockOnceOnly;

	/// <summary>
	/// Prevents a second save while focus stays lost. OnApplicationFocus clears it when focus
	/// returns.
	/// </summary>
	private bool hasSaved;

	//temps avant passage de level
	private float goNextLevel = float.PositiveInfinity;

	//saut a lancer
	private float nextWall = float.PositiveInfinity;

	//overlay credits
	public CloseOnTap creditsObj;

	//overlay tuto
	public UiHowTo howToObj;

	//quest
	private int questLevel;
	public Level levelShower;

	//nombre de murs sur l'écran
	private int walls;

	//Presence des special dans les alentours pour evité de spam les special
	private bool hasEmp;
	/// <summary>
	/// At most one bright and one sticky piece are rolled at a time. The flag is cleared when that
	/// piece resolves or a void removes it.
	/// </summary>
	private bool hasBright;
	private bool hasSticky;
	/// <summary>
	/// Cell of the current quest piece. It is saved with the quest slot and restored in ChoseBoard.
	/// </summary>
	private Tile tileQuest;
	/// <summary>
	/// Seconds left before the next wall in a saved fast game. LoadBoard adds it to Time.time, and
	/// it is set to infinity after game over or reset.
	/// </summary>
	private float chrono;
	/// <summary>
	/// Saved wall countdown, or the remaining level time on timed adventure levels, read back in
	/// LoadBoard.
	/// </summary>
	private float chronoAdv;
	/// <summary>
	/// Parallel to addCellQueue. Entries are added together in AddToResolve and removed together in
	/// Update. A true flag marks a tile the player moved to, which enables special effects and
	/// penalty spawns.
	/// </summary>
	private List<Tile> resolveQueue; //si une case est ajoué alors la case était cliquee a pleine capaciite
	private List<bool> addCellQueue;
	private List<float> delayQueue;

	/// <summary>
	/// Time after which the queue head may resolve. A failed resolution sets it to 0, so the next
	/// entry runs on the following frame.
	/// </summary>
	private float nextResolve;
	/// <summary>
	/// Set by AddCell when the board fills. Update waits for the resolve queue to empty before
	/// checking, so a last merge can still free cells.
	/// </summary>
	private bool testGameOver;
	/// <summary>
	/// Adventure target score: objective plus 5% of the objective per finished run, divided by ten
	/// in test mode.
	/// </summary>
	private int goal;
	/// <summary>
	/// Carries the moving piece's spawner flag to its destination in MoveEnded.
	/// </summary>
	private bool pendingSpawner;
	public UiInfo unlockGoalInfo;
	public UiInfo timerInfo;
	public UiInfo levelInfo;
	public UiInfo advTimerInfo;
	/// <summary>
	/// Remaining seconds on a timed adventure level. Update counts it down, and it ends the game at
	/// zero.
	/// </summary>
	private float levelTimer;
	public GameObject newWallFx;
	/// <summary>
	/// Cell reserved for a wall in flight. (-1, -1) means none, and AddCell will not spawn on the
	/// reserved cell.
	/// </summary>
	private Tile pendingWallTile;
	public LanguageChange[] langChangers;
	/// <summary>
	/// One flag per score threshold in CheckScore, so each achievement is reported once while this
	/// component lives.
	/// </summary>
	private bool[] testedScores;
	public RankingInfo rankingInfo;

	/// <summary>
	/// GoTo ignores taps until this time. EndTutoCell sets it so the tap that closes a tutorial is
	/// not taken as a move.
	/// </summary>
	float endNoGoTo;

	[SerializeField] Animator timerAnimator;
	/// <summary>
	/// Snapshot of empty cells taken by AddCells, AddWall and AddCellQuest. AddCell draws from it
	/// and removes each cell it fills.
	/// </summary>
	private List<Tile> theEmptyTiles;
	//determine si il est encore possible de jouer 
	private bool boardIsFull
	{	get
		{
			// The loop bounds come from walkable, but the test reads board. Off-board cells hold
			// -1, so they never count as free, and the board is full once no cell holds 0.
			for (int i = 0; i < walkable.GetLength(0); i ++)
			{
				for (int j = 0; j < walkable.GetLength(1); j ++)
				{
					if (board [i, j] == 0)
						return false;
				}
			}
			return true;
		}
	}
	//List courrante des emplacement libres dans le tableau
	private List<Tile> Tiles (int figure)
	{
		// Collects every cell whose value equals figure, column by column. Tiles(0) gives the
		// empty cells.
		List<Tile> tiles = new List<Tile>();
		
		for (int i = 0; i < walkable.GetLength(0); i ++)
		{
			for (int j = 0; j < walkable.GetLength(1); j ++)
			{
				if (board [i, j] == figure)
					tiles.Add (new Tile (i, j));
			} 
		}
		return tiles;
	}

	// detecteurs de cellule cliquees selectionnees
	public bool selectMode { get { return selectedSquare != null; } }

	/// <summary>
	/// The fresh Save supplies defaults for levels and the adventure state, so play works without a
	/// save file. Load then overwrites them if the file exists.
	/// </summary>
	private void Awake ()
	{
		testedScores = new bool [3];
		pendingWallTile = new Tile (-1, -1);
		// Lets the platform back button close the app instead of being handled here.
		Input.backButtonLeavesApp = true;
		save = new Save ();
		levels = save.levels;
		advLevel = save.advLevel;
		advNoLevel = save.advNoLevel;
		control = this;
		SetLanguage ();
		Load ();
	}

	private void Start ()
	{
		// Shader.WarmupAllShaders is called before the first fade and menu are drawn.
		Shader.WarmupAllShaders ();
		uiFader.FadeOut ();
		ShowStartMenu ();
	}
	
	/// <summary>
	/// Called when a piece is tapped. The previous selection is deselected, and the special-cell
	/// help button is shown only while a special is selected.
	/// </summary>
	public void Selection (Square square)
	{
		if (selectedSquare != null)
		{
			if (IsSpecial (selectedSquare.figure))
				boutonTutoCell.SetActive (false);


			selectedSquare.Deselect ();


		}		

		if (IsSpecial (square.figure))
		{
			boutonTutoCell.SetActive (true);
			// The help button's scale is reset to zero each time it is shown.
			boutonTutoCell.transform.localScale = new Vector3(0, 0, 1);
			
		}

		if (moveSounds)
			soundControl.PlayXyloNote();
			
		selectedSquare = square;
	}
	private void DebugCoords ()
	{
		for (int i = 0; i < squares.GetLength(0); i++)
		{
			for (int j = 0; j < squares.GetLength(1); j++)
			{
				squares[i, j].ShowCoordinates();
			}
		}
	}

	//Demande à atteindre la case visee avec la cellule possedee
	public void GoTo (Tile tile)
	{
		// Moves are refused while a spawn batch is pending, a move or wall is in flight,
		// resolutions are queued, or a tutorial has just closed.
		if (cellsToAdd > 0 || noControl || resolveQueue.Count > 0 || endNoGoTo > Time.time)
			return;


		if (selectedSquare != null)
		{
			// Void, dark and sticky pieces jump straight to any empty cell without a path check.
			// Every other piece must find a route through walkable cells.
			if (selectedSquare.figure == 3 || selectedSquare.figure == 5 || selectedSquare.figure == 9)
			{
				if (board[tile.x, tile.y] == 0)
				{
					// The jump path has only two points, the piece's position and the target
					// square's position.
					List<Vector3> list = new List<Vector3>();
					list.Add (selectedSquare.transform.position);
					list.Add (squares [tile.x, tile.y].transform.position);				
					selectedSquare.MovePath (list, true);
					goingTo = tile;
					pendingFigure = selectedSquare.figure;
					pendingSpawner = selectedSquare.spawner;
					// The destination is written to board and walkable at once so nothing else can
					// claim it. Its Square only receives the figure in MoveEnded.
					board [tile.x, tile.y] = selectedSquare.figure;				
					walkable [tile.x, tile.y] = false;
					noControl = true;

					// The source is emptied right away, so during the move the piece exists only
					// as the moving Square and pendingFigure.
					selectedSquare.figure = 0;
					board [selectedSquare.tile.x, selectedSquare.tile.y] = 0;					
					walkable [selectedSquare.tile.x, selectedSquare.tile.y] = true;
					selectedSquare.Deselect ();
					selectedSquare = null;
					

					if (moveSounds)
						soundControl.PlayFluteNote ();

					if (boutonTutoCell.activeSelf)
						boutonTutoCell.SetActive (false);
				}

				else 
				{
					// An occupied target is refused with the nope sound and the selected Square's
					// NoPath call; nothing changes on the board.
					soundControl.PlayNope();
					selectedSquare.NoPath();
				}
				
				return;
			}

			// The path search starts from the selected piece's cell and grows over walkable cells
			// toward the target.
			Quantarea quantar = new Quantarea (selectedSquare.tile);

			quantar.GrowToFind (tile, walkable); // les cellules spéciale n'ont pas besoin de walkage
			
			if (quantar.wayExists) // les cellules spéciales n'ont pas besoin de se bouger donc tous est normal 
			{
				// Converts the found cell path into the world positions the Square animates
				// through.
				List<Tile> array = quantar.path;
				List<Vector3> list = new List<Vector3>();
				for (int j = 0; j < array.Count; j++)
				{
					list.Add (squares [array [j].x, array [j].y].transform.position);
				}
				selectedSquare.MovePath (list, true);
				goingTo = tile;
				pendingFigure = selectedSquare.figure;				
				pendingSpawner = selectedSquare.spawner;
				board [tile.x, tile.y] = selectedSquare.figure;
				walkable [tile.x, tile.y] = false;
				noControl = true;

				selectedSquare.figure = 0;
				board [selectedSquare.tile.x, selectedSquare.tile.y] = 0;
				walkable [selectedSquare.tile.x, selectedSquare.tile.y] = true;
				selectedSquare.Deselect ();
				selectedSquare = null;

				if (boutonTutoCell.activeSelf)
					boutonTutoCell.SetActive (false);


				if (moveSounds)
					soundControl.PlayXyloNote();

			}
			
			else 
			{
				soundControl.PlayNope();
				selectedSquare.NoPath();
			}
		}
	}

	//message appele par selectedSquare : fin du mouvement de la case
	//ajout de la figure a la case demandee, resolution du chemin trace
	public void MoveEnded() 
	{
		// Called by the moving Square on arrival. The figure is placed, and the tile is queued
		// with addCell true, so its resolution may fire a special or add a penalty batch.
		squares [goingTo.x, goingTo.y].skipScaling = true;
		squares [goingTo.x, goingTo.y].figure = pendingFigure;

		if (pendingSpawner)
			squares [goingTo.x, goingTo.y].spawner = true;

		AddToResolve (goingTo, true);

		noControl = false;
		
	}

	/// <summary>
	/// Each call pushes nextResolve forward, so the whole queue waits resolveTime after the most
	/// recent addition.
	/// </summary>
	private void AddToResolve (Tile tile, bool addCell)
	{
		resolveQueue.Add (tile);
		addCellQueue.Add (addCell);
		nextResolve = Time.time + resolveTime; //temps avant que la case résolue ne soit supprimée de la file (le temps qu'un utilisateur puisse voir vraiment la figure : éviter l'impression de résolutoion automatique
		
	}
	//resolution du chemin trace
	private void Resolve (Tile tile, bool addCell) 
	{
		//case a resoudre	
		int i = board [tile.x, tile.y];

		//eviter des resolutions buggees au moment de les generer
		if (i == 7) //mur
		{
			return;
		}

		// Special effects run only for tiles the player moved to. A special that was spawned or
		// chained arrives with addCell false and goes through the ordinary merge test, using its
		// own code as the value.
		if (addCell)
		{
			if (i == 3) //void
			{			
				hasEmp = false;
				ResolveEmp (tile);
				playSocial.Achievement (8);						
				return;
			}


			if (i == 5) //dark
			{
				ResolveDarkMatter (tile);						
				return;
			}

			if (i == 6) //bright
			{
				hasBright = false;
				ResolveBrightMatter (tile);
				return;
			}

			if (i == 9) //Sticky
			{
				hasSticky = false;
				ResolveStickyMatter (tile);
				return;
			}
		}
		
		//enclos de cellule a fusionner
		Quantarea quantarea = new Quantarea (tile);

		// The area grown from tile over cells holding i is the merge group, and its size decides
		// the outcome.
		quantarea.GrowWith (i, board);


		// Example: four connected 8s merge. The target becomes 32, the score rises by 4 × 8 = 32,
		// and the target is queued again in case the 32 now completes another group.
		if (quantarea.size >= 4) //resolution possible
		{
			if (quantarea.size >= 7)
			{
				playSocial.Achievement (22);
				if (quantarea.size >= 10)
					playSocial.Achievement (23);
			}

			//liste des cases a deplacer vers tile
			List<Tile> array = quantarea.area;

			//bool avec le pendnCell en cours de resolution
			bool crushing = false;

			soundControl.PlayMerge ();
			foreach (Tile t in array)
			{
				if (t.Same (tile))
				{
					// Only results below 4096 are kept. Merging 1024s would make 4096, so the
					// target is emptied instead and marked as crushing.
					if (board [t.x, t.y] * 4 < 4096)
					{
						CheckNewCell (board [t.x, t.y] * 4);
						board [t.x, t.y] *= 4;
						squares [t.x, t.y].figure *= 4;
						GameObject explo = Instantiate (fxPref, squares [t.x, t.y].transform.position, Quaternion.identity);			
						var main = explo.GetComponent<ParticleSystem>().main;			
						main.startColor = GetHexColor (board [t.x, t.y]);
					}
					else 
					{
						playSocial.Achievement (21);
						board [t.x, t.y] = 0;
						walkable [t.x, t.y] = true;
						squares [t.x, t.y].figure = 0;
						GameObject explo = Instantiate (fxPref, squares [t.x, t.y].transform.position, Quaternion.identity);			
						var main = explo.GetComponent<ParticleSystem>().main;			
						main.startColor = Color.black;
						crushing = true;			
					}
				}
				else 
				{
					// Every other group member slides to the target and is emptied. Consuming a
					// quest piece clears its flag and, in quest mode, advances the quest level.
					squares [t.x, t.y].MovePath (new List<Vector3>() {squares [t.x, t.y].transform.position, squares [tile.x, tile.y].transform.position}, false);
					board [t.x, t.y] = 0;
					walkable [t.x, t.y] = true;
					squares [t.x, t.y].figure = 0;
					if (squares [t.x, t.y].quest)
					{	
						squares [t.x, t.y].quest = false;
						if (boardType == BoardType.quest)
							QuestNextLevel();
					}
				}	
			}

			//maj du score sur le plateau
			score += quantarea.size * i;
			// Adventure reaching its goal shows the level card and returns before unlocks are
			// checked and before the chained resolve is queued.
			CheckScore();
			if (boardType == BoardType.adventure && score >= goal)
			{
				uiScore.instantScore = score;
				advNoLevel ++;
				AdvShowLevel();			
				return;
			}

			if (!unlockOnceOnly && boardType != BoardType.adventure)
				CheckUnlocks();

			// uiScore.score receives the new total after the unlock check.
			uiScore.score = score;

			// The re-queued tile carries addCell false, so a chain never adds penalties. The 0.5 s
			// set here overrides the resolveTime delay AddToResolve just set.
			if (!crushing)
			{
				AddToResolve (tile, false);
				nextResolve = Time.time + 0.5f;
			}

		}
		
		else //pas de combinaison trouvée, pas de resolution : on rajoute des cases : pénalité
		{
			// Without a merge, only a player move earns the penalty batch. nextResolve = 0 lets
			// the next queued tile resolve on the following frame.
			if (addCell)
				AddCells();
			
			nextResolve = 0;
		}
	}

	/// <summary>
	/// Reports a separate achievement for each first-time value from 16 to 2048. Other values do
	/// nothing.
	/// </summary>
	private void CheckNewCell (int figure)
	{
		switch (figure)
		{
			case 16:
				playSocial.Achievement(0);
				break;
			case 32:
				playSocial.Achievement(1);
				break;
			case 64:
				playSocial.Achievement(2);
				break;
			case 128:
				playSocial.Achievement(3);
				break;
			case 256:
				playSocial.Achievement(4);
				break;
			case 512:
				playSocial.Achievement(5);
				break;
			case 1024:
				playSocial.Achievement(6);
				break;
			case 2048:
				playSocial.Achievement(7);
				break;
			default:
				break;
		}
		
	}

	private void CheckScore ()
	{
		// Thresholds at 1000, 10000 and 50000, each reported at most once per session through
		// testedScores.
		if (!testedScores [0] && score >= 1000)
		{
			testedScores [0] = true;
			playSocial.Achievement (13);
		}

		if (!testedScores [1] && score >= 10000)
		{
			testedScores [1] = true;
			playSocial.Achievement (14);
		}

		if (!testedScores [2] && score >= 50000)
		{
			testedScores [2] = true;
			playSocial.Achievement (15);
		}
	}

	//detruit tout dans la zone autour de la case
	private void ResolveEmp (Tile tile)
	{
		// The void clears the area Grow builds around its own cell over the walkable grid.
		Quantarea quantarea = new Quantarea (tile);
		quantarea.Grow (walkable);
		List<Tile> array = quantarea.area;
		foreach (Tile t in array)
		{
			// Every occupied cell without a quest flag in that area is emptied, including the void
			// itself, which only skips the slide animation.
			if (board [t.x, t.y] >= 1 && !squares [t.x, t.y].quest)
			{
				if (!t.Same (tile))
					squares [t.x, t.y].MovePath (new List<Vector3>() {squares [t.x, t.y].transform.position, squares [tile.x, tile.y].transform.position}, false);

				if (board [t.x, t.y] == 6)
				{
					hasBright = false;					
				}

				else if (board [t.x, t.y] == 7)
				{
					playSocial.Achievement (12);
					walls --;
				}
				
				else if (board [t.x, t.y] == 9)
				{
					hasSticky = false;					
				}

				board [t.x, t.y] = 0;
				walkable [t.x, t.y] = true;
				squares [t.x, t.y].figure = 0;
			}
		}
		soundControl.PlayVoid();
	}

	private void ResolveDarkMatter (Tile tile)
	{
		// The dark piece takes on a value from its surroundings: collect the numbered neighbours,
		// try the largest first, and merge with the first value that forms a group of four.
		List<int> existing = new List<int>();

		//test des cases autour du la case de destruction
		Quantarea quantarea = new Quantarea (tile);
		quantarea.Grow (walkable);
		List<Tile> array = quantarea.area;
		// Stays true until a merge happens. It ends the loop and decides whether the penalty batch
		// is added.
		bool darkIsSafe = true;
		foreach (Tile t in array)
		{
			if (!t.Same (tile))
			{
				if (board [t.x, t.y] >= 1 && !IsSpecial (board [t.x, t.y]))
				{
					existing.Add (board [t.x, t.y]);
				}
			}
		}



		//detection du nombre sur le plateau
		existing.Sort ();

		//inversement du tableau de nombre des plus hauts au plus bas
		List<int> toTest = new List<int>();
		// existing is sorted ascending, so this copy runs high to low. Example: neighbours 2, 8, 8
		// give 8, 8, 2, so 8 is tried first.
		for (int i = existing.Count - 1; i >= 0; i --)
		{
			toTest.Add (existing [i]);
		}

		if (toTest.Count > 0)
		{		

			//parcours des nombres possibles dans le sens inverse (est forcement plus grand que 1)
			for (int i = 0; i < toTest.Count && darkIsSafe; i ++)
			{

				//determine s'il est possible de combiner autour de la case visee
				Quantarea quantarea2 = new Quantarea (tile);
				// The group is grown from the dark cell using the candidate value, so the dark
				// cell acts as a piece of that value.
				quantarea2.GrowWith (toTest [i], board);

				//cases a fusionner en recherche
				List<Tile> array2 = quantarea2.area;

				if (array2.Count >= 4)
				{
					playSocial.Achievement (9);
					if (array2.Count >= 7)
					{
						playSocial.Achievement (22);
						if (array2.Count >= 10)
							playSocial.Achievement (23);
					}

					//resolution normale puisque des fusions sont possibles
					bool crushing = false;
					darkIsSafe = false;
					soundControl.PlayMerge ();
					foreach (Tile t in array2)
					{
						if (t.Same (tile))
						{
							if (toTest [i] * 4 < 4096)
							{
								CheckNewCell (toTest [i] * 4);
								// The dark cell becomes candidate × 4, for example 8 becomes 32.
								// The particle uses the dark piece's colour, not the new value's.
								board [t.x, t.y] = toTest [i] * 4;
								squares [t.x, t.y].figure = toTest [i] * 4;
								GameObject explo = Instantiate (fxPref, squares [t.x, t.y].transform.position, Quaternion.identity);			
								var main = explo.GetComponent<ParticleSystem>().main;			
								main.startColor = GetHexColor (5);
							}
							else 
							{
								playSocial.Achievement (21);
								board [t.x, t.y] = 0;
								walkable [t.x, t.y] = true;
								squares [t.x, t.y].figure = 0;
								GameObject explo = Instantiate (fxPref, squares [t.x, t.y].transform.position, Quaternion.identity);			
								var main = explo.GetComponent<ParticleSystem>().main;			
								main.startColor = Color.black;
								crushing = true;			
							}
						}

						else 
						{
							squares [t.x, t.y].MovePath (new List<Vector3>() {squares [t.x, t.y].transform.position, squares [tile.x, tile.y].transform.position}, false);
							board [t.x, t.y] = 0;
							walkable [t.x, t.y] = true;
							squares [t.x, t.y].figure = 0;
							if (squares [t.x, t.y].quest)
							{	
								squares [t.x, t.y].quest = false;
								if (boardType == BoardType.quest)
									QuestNextLevel();
							}

						}	
					}

					//maj du score sur le plateau avec la valeur utilisee
					score += array2.Count * toTest [i];
					CheckScore();
					if (boardType == BoardType.adventure && score >= goal)
					{
						uiScore.instantScore = score;
						advNoLevel ++;
						AdvShowLevel();			
						return;
					}
					
					if (!unlockOnceOnly && boardType != BoardType.adventure)
						CheckUnlocks();

					uiScore.score = score;

					if (!crushing)
					{
						AddToResolve (tile, false);
						nextResolve = Time.time + 0.5f;
					}
				}
			}
		}

		// No candidate formed a group, or no numbered neighbour existed, so the dark move costs a
		// penalty batch.
		if (darkIsSafe)
		{
			AddCells();
		}

	}




	private void ResolveBrightMatter (Tile tile)
	{
		// The bright piece consumes itself and quadruples every numbered, non-quest neighbour in
		// its area. It never triggers a penalty.
		Quantarea quantarea = new Quantarea (tile);
		quantarea.Grow (walkable);
		List<Tile> array = quantarea.area;
		foreach (Tile t in array)
		{ 
			if (t.Same (tile))
			{
				board [t.x, t.y] = 0;
				walkable [t.x, t.y] = true;
				squares [t.x, t.y].figure = 0;
				GameObject explo = Instantiate (fxPref, squares [t.x, t.y].transform.position, Quaternion.identity);			
				var main = explo.GetComponent<ParticleSystem>().main;			
				main.startColor = GetHexColor (6);
			}


			else if (board [t.x, t.y] >= 1 && board [t.x, t.y] < 512 && !IsSpecial (board [t.x, t.y]) && !squares [t.x, t.y].quest)
			{
				CheckNewCell (board [t.x, t.y] * 4);
				board [t.x, t.y] *= 4;
				squares [t.x, t.y].figure *= 4;
				GameObject explo = Instantiate (fxPref, squares [t.x, t.y].transform.position, Quaternion.identity);			
				var main = explo.GetComponent<ParticleSystem>().main;			
				main.startColor = GetHexColor (board [t.x, t.y]);
				AddToResolve (t, false);
				nextResolve = Time.time + resolveTime;
			}
				
			
		}
		

		soundControl.PlayMultiply();
		playSocial.Achievement (10);
	}


	private void ResolveStickyMatter (Tile tile)
	{
		// Sticky looks for the smallest neighbouring value that appears at least twice anywhere on
		// the board. It then pulls every piece of that value into its own cell.
		List<int> existing = new List<int>();

		//test des cases autour du la case de destruction
		Quantarea quantarea = new Quantarea (tile);
		quantarea.Grow (walkable);
		List<Tile> array = quantarea.area;
		foreach (Tile t in array)
		{
			if (!t.Same (tile))
			{
				if (board [t.x, t.y] >= 1 && !IsSpecial (board [t.x, t.y]))
				{
					existing.Add (board [t.x, t.y]);
				}
			}
		}



		//detection du nombre sur le plateau
		existing.Sort ();

		for (int i = 0; i < existing.Count; i ++)
		{
			//les cases peuvent pas être sur la case vsee
			int count = CountBoardFigures (existing [i]);

			if (count >= 2) // cellule doublable somewhere
			{
				playSocial.Achievement (11);
				bool crushing = false;
				List<Tile> tiles = GetTiles (existing [i]);
				soundControl.PlayMerge ();
				// Example: the board holds three 4s and one neighbour is a 4. The sticky cell
				// becomes 16, all three 4s are emptied, and the score rises by 3 × 4 = 12.
				if (existing [i] * 4 < 4096)
				{
					CheckNewCell (existing [i] * 4);
					board [tile.x, tile.y] = existing [i] * 4;
					squares [tile.x, tile.y].figure = existing [i] * 4;
					GameObject explo = Instantiate (fxPref, squares [tile.x, tile.y].transform.position, Quaternion.identity);			
					var main = explo.GetComponent<ParticleSystem>().main;			
					main.startColor = GetHexColor (9);
				}
				else 
				{
					// When the value is 1024 or more, the sticky cell is emptied instead, like a
					// crushing merge.
					board [tile.x, tile.y] = 0;
					walkable [tile.x, tile.y] = true;					
					squares [tile.x, tile.y].figure = 0;
					GameObject explo = Instantiate (fxPref, squares [tile.x, tile.y].transform.position, Quaternion.identity);			
					var main = explo.GetComponent<ParticleSystem>().main;			
					main.startColor = GetHexColor (9);
					crushing = true;
					if (squares [tile.x, tile.y].quest)
					{	
						squares [tile.x, tile.y].quest = false;
						if (boardType == BoardType.quest)
							QuestNextLevel();
					}									
				}

				foreach (Tile t in tiles)
				{
					squares [t.x, t.y].MovePath (new List<Vector3>() {squares [t.x, t.y].transform.position, squares [tile.x, tile.y].transform.position}, false);
					board [t.x, t.y] = 0;
					walkable [t.x, t.y] = true;
					squares [t.x, t.y].figure = 0;
					if (squares [t.x, t.y].quest)
					{	
						squares [t.x, t.y].quest = false;
						if (boardType == BoardType.quest)
							QuestNextLevel();
					}
				}
				

				//maj du score sur le plateau
				score += count * existing [i];
				CheckScore();
				if (boardType == BoardType.adventure && score >= goal)
				{
					uiScore.instantScore = score;
					advNoLevel ++;
					AdvShowLevel();							
					return;
				}
					
				if (!unlockOnceOnly && boardType != BoardType.adventure)
					CheckUnlocks();

				uiScore.score = score;

				if (!crushing)
				{
					AddToResolve (tile, false);
					nextResolve = Time.time + 0.5f;
				}
			
				soundControl.PlayStar ();
				// Setting i to the list length ends the loop after the first successful value. If
				// no value qualifies, the sticky move has no effect and no penalty.
				i = existing.Count;
				
			}
		}


	}

	//spawn une case a l'endroit electionne
	public void SpawnNow (Tile tile)
	{
		// Picks a random empty cell in the area grown around tile, skipping the area's first
		// entry, and places a small piece there.
		Quantarea quantarea = new Quantarea (tile);
		quantarea.Grow (walkable);
		List<Tile> array = quantarea.area;

		List<Tile> possibleQuests = new List<Tile>();

		//test des cases autour du la case de destruction
		for (int i = 1; i < array.Count; i ++)
		{
			if (board [array [i].x, array [i].y] == 0)
			{
				possibleQuests.Add (array [i]);
			}
		}

		if (possibleQuests.Count > 0)
		{
			int randomCell = Random.Range (0, possibleQuests.Count);
			Tile t = possibleQuests [randomCell];
			int nextFigure = 1;
			// roll is 1 to 100: 1–25 gives 1, 26–50 gives 2, 51–75 gives 4, and 76–100 gives 8,
			// each a quarter of the time.
			int roll = Random.Range (1, 101);
			if (roll > 25 && roll <= 50)
				nextFigure = 2;
			else if (roll > 50 && roll <= 75)
				nextFigure = 4;
			else if (roll > 75)
				nextFigure = 8;

			board [t.x, t.y] = nextFigure;
			squares [t.x, t.y].figure = nextFigure;
			walkable [t.x, t.y] = false;									

			// Queued with addCell false, so the new piece can merge but cannot add a penalty.
			AddToResolve (t, false);
		}
	}

	//donne la liste des cases du board avec la figure parametre
	private List<Tile> GetTiles (int figure)
	{
		// Every cell holding figure, column by column. Sticky resolution uses it to find the
		// pieces it absorbs.
		List<Tile> tiles = new List<Tile>();
		for (int i = 0; i < board.GetLength(0); i ++)
		{
			for (int j = 0; j < board.GetLength(1); j ++)
			{
				if (board [i, j] == figure)
					tiles.Add (new Tile (i, j));
			}
		}

		return tiles;
	}

	private int CountBoardFigures (int figure)
	{
		// Counts cells equal to figure over the whole board, not just the area around a tile.
		int count = 0;
		for (int i = 0; i < board.GetLength(0); i ++)
		{
			for (int j = 0; j < board.GetLength(1); j ++)
			{
				if (board [i, j] == figure)
					count ++;
			}
		}

		return count;
	}
	private bool IsSpecial (int figure)
	{
		// Walls (7) count as special here, so they are excluded from dark and sticky candidates
		// and from bright multiplication.
		return figure == 3 || figure == 5  || figure == 6 || figure == 7 || figure == 9;
	}

	public Sprite GetFigureSprite (int figure)
	{
		// Values 1 to 2048 map to sprites 0 to 11 and the specials to 12 to 16. Empty and
		// off-board codes return null.
		switch (figure)
		{
			case 1:
				return sprites [0];				
			case 2:
				return sprites [1];
			case 4:
				return sprites [2];
			case 8:
				return sprites [3];
			case 16:
				return sprites [4];
			case 32:
				return sprites [5];
			case 64:
				return sprites [6];
			case 128:
				return sprites [7];
			case 256:
				return sprites [8];
			case 512:
				return sprites [9];
			case 1024:
				return sprites [10];
			case 2048:
				return sprites [11];
			case 3:
				return sprites [12];
			case 5:
				return sprites [13];
			case 6:
				return sprites [14];
			case 7:
				return sprites [15];
			case 9:
				return sprites [16];

			default:
				return null;		
		}
	}

	public Color GetHexColor (int figure)
	{
		// Empty maps to colors[0], values 1 to 1024 to entries 1 to 11, and the specials to 12 to
		// 16. Anything else, 2048 included, falls back to grey.
		switch (figure)
		{
			case 0:
				return colors [0];

			case 1:
				return colors [1];				
			case 2:
				return colors [2];
			case 4:
				return colors [3];
			case 8:
				return colors [4];
			case 16:
				return colors [5];
			case 32:
				return colors [6];
			case 64:
				return colors [7];
			case 128:
				return colors [8];
			case 256:
				return colors [9];
			case 512:
				return colors [10];
			case 1024:
				return colors [11];
			case 3:
				return colors [12];
			case 5:
				return colors [13];
			case 6:
				return colors [14];
			case 7:
				return colors [15];
			case 9:
				return colors [16];

			default:
				return Color.grey;		//cell unknown
		}
	}

	private void AdvShowLevel ()
	{
		// Runs when an adventure goal is met (advNoLevel already incremented) and at the start of
		// a fresh adventure. Timers are hidden and the score reset for the next level.
		if (timerInfo.gameObject.activeSelf)
			timerInfo.gameObject.SetActive (false);
		else if (advTimerInfo.gameObject.activeSelf)
			advTimerInfo.gameObject.SetActive (false);

		score = 0;

		// A game over sets advNoLevel to 0, which is shown as level 1.
		if (advNoLevel == 0)
			advNoLevel = 1;

		// Past level 20 the victory card replaces the level card. GoLevel then finishes the run on
		// the next key press.
		if (advNoLevel > 20)
		{
			levelShower.Show (0, string.Empty);
			levelInfo.gameObject.SetActive (true);
			if (Application.systemLanguage == SystemLanguage.French)
				levelInfo.textT.text = "Victoire!";
			else 
				levelInfo.textT.text = "Success!";
		}
		else 
		{
			levelShower.Show (advNoLevel, goalString);
			levelInfo.gameObject.SetActive (true);
			if (Application.systemLanguage == SystemLanguage.French)
				levelInfo.textT.text = "Niveau " + advNoLevel.ToString();
			else 
				levelInfo.textT.text = "Level " + advNoLevel.ToString();
		}

		// Reaching a new highest level drops the in-progress adventure save, so later resumes
		// start at the start of that level.
		if (advHighestLevel < advNoLevel)
		{
			advHighestLevel = advNoLevel;
			advLevel = new SaveBoard ();
			Save();
		}

		soundControl.PlayWin();
		// GoLevel runs on the first key press after this 0.5 s, so the card cannot be skipped by
		// the tap that finished the level.
		goNextLevel = Time.time + 0.5f;
	}

	private string goalString
	{
		get
		{
			Hexaboard hexa = new Hexaboard (advNoLevel);
			// Same formula as goal. Example: objective 1000 and two finished runs give round(2 ×
			// 0.05 × 1000) + 1000 = 1100.
			return (Mathf.RoundToInt (save.finishedAdv * 0.05f * hexa.objective) + hexa.objective).ToString ();
		}
	}

	private void QuestNextLevel ()
	{
		// Levels 1 to 8 show their own card. From level 9 on, the final card (0) is shown and
		// GoLevel adds no more quest pieces.
		questLevel ++;
		if (questLevel < 9)
			levelShower.Show (questLevel, string.Empty);
		else 
			levelShower.Show (0, string.Empty);

		soundControl.PlayWin();
		levelInfo.gameObject.SetActive (false);
		goNextLevel = Time.time + 0.5f;
	}

	// maj des elements dependat des nouvelles variables ou du temps
	private void Update ()
	{

		// Fast-mode countdown text, rounded up to whole seconds until the next wall.
		if (timerInfo.gameObject.activeSelf)
		{
			timerInfo.textT.text = Mathf.CeilToInt (nextWall - Time.time).ToString ();

		}

		// Adventure level timer. Reaching zero triggers game over once, guarded by the game-over
		// panel.
		if (advTimerInfo.gameObject.activeSelf && levelTimer > 0)
		{
			levelTimer -= Time.deltaTime;
			if (levelTimer <= 0)
			{
				if (!gameOverObj.activeSelf)
				{
					advTimerInfo.textT.text = "0.00";
					timerAnimator.SetTrigger ("grow");
					ManageGameOver();
				}
			}
			else 
			{
				if (!gameOverObj.activeSelf)
					SetAdvTimer();
			}
			
		}

		// The pending level transition waits for any key or tap after its delay, and infinity then
		// disarms it.
		if (goNextLevel < Time.time && Input.anyKeyDown) // eviter les spams
		{
			goNextLevel = float.PositiveInfinity;
			GoLevel();
		}

		// A wall every 30 seconds while the wall timer is shown.
		if (nextWall < Time.time && timerInfo.gameObject.activeSelf)
		{
			nextWall = Time.time + 30;
			AddWall();			
		}

		// One piece of the pending batch per addCellTime. The counter drops before AddCell, so a
		// skipped spawn is not retried.
		if (cellsToAdd > 0 && nextCell < Time.time)
		{
			nextCell = Time.time + addCellTime; // par defaut 0.12 mais peux etre changé dans l'editeur unity
			cellsToAdd -= 1;
			AddCell ();
		}
		
		
		// At most one resolution per frame, and only after every pending spawn is placed. The head
		// is dropped unresolved if its cell was emptied since it was queued.
		if (resolveQueue != null && resolveQueue.Count > 0 && nextResolve < Time.time && cellsToAdd == 0)
		{
			if (board [resolveQueue [0].x, resolveQueue [0].y] > 0)
			{
				Resolve (resolveQueue [0], addCellQueue [0]);			
			}
			resolveQueue.RemoveAt (0);
			addCellQueue.RemoveAt (0);			
		}

		// The full-board check waits until the queue is empty, so a pending merge can still free
		// space.
		if (resolveQueue != null && resolveQueue.Count == 0 && testGameOver)
		{
			testGameOver = false;
			if (boardIsFull)
				ManageGameOver();
		}

	}

	private void SetAdvTimer ()
	{
		// Example: levelTimer 65.3 rounds up to 66, shown as 1:06.
		int totalSeconds = Mathf.CeilToInt (levelTimer);
		int seconds = totalSeconds % 60;
		int minutes = totalSeconds / 60;

		string zeroSeconds = "0";
		if (seconds < 10)
			zeroSeconds += seconds.ToString ();
		else 
			zeroSeconds = seconds.ToString ();

		// In the last minute the timer animates at 30, 10 and the last five seconds; before that,
		// on each whole minute.
		if (minutes == 0)
		{
			if (seconds == 30 || seconds == 10 || seconds <= 5)
				timerAnimator.SetTrigger ("grow");
		}
		else if (seconds == 0)
		{
			timerAnimator.SetTrigger ("grow");
		}

		advTimerInfo.textT.text = minutes.ToString () + ":" + zeroSeconds;
	}

	private void GameoverEnd ()
	{
		score = 0;
	
		gameOverObj.SetActive (false);
		gameNewScoreObj.SetActive (false);
		advTimerInfo.gameObject.SetActive (false);
	}

	private void GoLevel ()
	{
		// Runs on the key press after a level card, hiding the card first.
		levelShower.Hide();
		if (boardType == BoardType.quest)
		{
			if (questLevel < 9)
			{
				for (int i = 0; i < width; i ++)
				{
					for (int j = 0; j < height; j ++)
					{
						// Before each quest level, numbered pieces below that level's value are
						// wiped. Example: at quest level 4 everything under 128 goes, then a 128
						// quest piece and two penalty batches arrive.
						if (board [i, j] > 0 && !IsSpecial (board [i, j]) && board [i, j] < QuestLevelValue (questLevel))
						{						
							board [i, j] = 0;
							squares [i, j].figure = 0;
							walkable [i, j] = true;
						}
							
					}
				}

				AddCellQuest ();
				AddCells ();
				AddCells ();
			}
		}
		else if (boardType == BoardType.adventure)
		{
			// Levels 1 to 20 get a freshly generated board. Any saved progress is discarded first
			// so it cannot be resumed over the new level.
			if (advNoLevel < 21)
			{
				
				if (advLevel.exists)
				{
					advLevel = new SaveBoard ();
					chronoAdv = float.PositiveInfinity;
				}

				if (boardParent != null)
					Destroy(boardParent);
				MakeBoard();
	
			}
			else 
			{
				// A finished run bumps finishedAdv, which raises every later goal by 5% of its
				// objective, and restarts the adventure from level 1.
				advHighestLevel = 1;
				save.finishedAdv ++;
				// The achievement id is 15 + finishedAdv, capped at 20. Example: the first
				// finished run gives 16, and runs after the fifth give 20.
				playSocial.Achievement (Mathf.Min (15 + save.finishedAdv, 20));
				advLevel = new SaveBoard ();
				chronoAdv = float.PositiveInfinity;
				score = 0;
				Save();

				// With onLevel still true, the fade's EndFadeIn returns to the start menu.
				uiFader.FadeIn();
			}
		}
	}

	private int QuestLevelValue (int questLevel)
	{
		// Threshold for the wipe in GoLevel. Levels 1 to 3 share 64, each later level doubles it,
		// and anything past 8 gives 2048.
		switch (questLevel)
		{
			case 1:
				return 64;
			case 2:
				return 64;
			case 3:
				return 64;
			case 4:
				return 128;
			case 5:
				return 256;
			case 6:
				return 512;
			case 7:
				return 1024;
			case 8:
				return 2048;
			default:
				return 2048;
		}
	}

	private void AddWall ()
	{
		// The wall cell is reserved now, with walkable false and control blocked. WallMoveEnded
		// writes it once the flying effect arrives.
		theEmptyTiles = Tiles (0);
		if (theEmptyTiles.Count > 0)
		{
			int randomCell = Random.Range (0, theEmptyTiles.Count);
			pendingWallTile = theEmptyTiles [randomCell];			
			walkable [pendingWallTile.x, pendingWallTile.y] = false;
			noControl = true;
			theEmptyTiles.RemoveAt (randomCell);

			if (timerInfo.gameObject.activeSelf)
			{
				// The effect flies from the timer to the chosen square.
				GameObject obj = Instantiate (newWallFx, timerInfo.transform.position, Quaternion.identity);
				List<Vector3> wayBack = new List<Vector3>();
				wayBack.Add (timerInfo.transform.position);
				wayBack.Add (squares [pendingWallTile.x, pendingWallTile.y].transform.position);				
				obj.GetComponent <MovingSquare>().SetWall (wayBack);
			}
			
		}
	}

	public void WallMoveEnded ()
	{
		// Writes the wall, returns control and clears the reservation. A board with no empty cell
		// left ends the game at once.
		int nextFigure = 7;	
		board [pendingWallTile.x, pendingWallTile.y] = nextFigure;
		squares [pendingWallTile.x, pendingWallTile.y].figure = nextFigure;
		walkable [pendingWallTile.x, pendingWallTile.y] = false;
		noControl = false;
		pendingWallTile = new Tile (-1, -1);
		soundControl.PlayWall();
		if (Tiles (0).Count == 0)
			ManageGameOver();
	}

	private void AddCellQuest ()
	{
		// Quest piece value by level: 16 for levels 0 and 1 and any other value, then doubling
		// from 32 at level 2 to 2048 at level 8.
		int questValue = 16;
		switch (questLevel)
		{
			case 2:
				questValue = 32;
			break;
			case 3:
				questValue = 64;
			break;			
			case 4:
				questValue = 128;
			break;
			case 5:
				questValue = 256;
			break;			
			case 6:
				questValue = 512;
			break;
			case 7:
				questValue = 1024;
			break;			
			case 8:
				questValue = 2048;
			break;
			default:
				questValue = 16;
			break;						
		}
		theEmptyTiles = Tiles (0);
		int randomCell = Random.Range (0, theEmptyTiles.Count);
		// The quest piece goes on a random empty cell, flagged so voids and bright pieces leave it
		// alone.
		tileQuest = theEmptyTiles [randomCell];
			board [tileQuest.x, tileQuest.y] = questValue;
			squares [tileQuest.x, tileQuest.y].figure = questValue;
			squares [tileQuest.x, tileQuest.y].quest = true;
			
			walkable [tileQuest.x, tileQuest.y] = false;

			theEmptyTiles.RemoveAt (randomCell);
	}

	//spawn d'une case au besoin
	private void AddCell () 
	{
		// Once a game-over panel is up, the rest of the batch is discarded.
		if (gameNewScoreObj.activeSelf || gameOverObj.activeSelf)
		{
			cellsToAdd = 0;
			return;
		}

		// With two or three empty cells left, this spawn still happens but the rest of the batch
		// is dropped. With one empty cell, the batch continues.
		if (theEmptyTiles.Count > 1 && theEmptyTiles.Count <= 3)
			cellsToAdd = 0;
		
		if (theEmptyTiles.Count > 0)
		{

			int randomCell = Random.Range (0, theEmptyTiles.Count);		
			Tile t = theEmptyTiles [randomCell];

			// A cell reserved for an incoming wall is skipped. The batch is one piece shorter, and
			// the cell stays in theEmptyTiles.
			if (t.Same (pendingWallTile))
				return;

			int nextFigure = RollFigure();
			bool wasSpawner = nextFigure == 10;
			if (wasSpawner)
			{
				// A roll of 10 becomes a spawner piece: 1–3 gives 16, 4–6 gives 32, 7–8 gives 64,
				// and 9–10 gives 128.
				int spawnerFigure = Random.Range (1, 11);
				if (spawnerFigure <= 3)
					nextFigure = 16;
				else if (spawnerFigure <= 6)
					nextFigure = 32;
				else if (spawnerFigure <= 8)
					nextFigure = 64;
				else 
					nextFigure = 128;
			} 

			board [t.x, t.y] = nextFigure;
			squares [t.x, t.y].figure = nextFigure;

			if (wasSpawner)
			squares [t.x, t.y].spawner = true;

			walkable [t.x, t.y] = false;					
			// Ordinary pieces alternate randomly between clarinet and flute, walls use the wall
			// sound, and other specials use the xylophone.
			int randomSound = Random.Range (0, 2);
			if (IsSpecial (nextFigure))
			{
				if (nextFigure == 7)
					randomSound = 2;
				else 
					randomSound = 3;
			}
					
			switch (randomSound)
			{
				case 0:
					soundControl.PlayClariNote ();
				break;
				case 1:
					soundControl.PlayFluteNote ();
				break;
				case 2:
					soundControl.PlayWall ();
				break;
				default:
					soundControl.PlayXyloNote();
				break;
			}

			// Spawned pieces are queued with addCell false, so they can merge but never fire
			// special effects or penalties.
			AddToResolve (t, false);
			theEmptyTiles.RemoveAt (randomCell);
		}

		// waitForRestart is infinite until ManageGameOver sets it, so the full-board flag is not
		// raised after game over.
		if (waitForRestart == float.PositiveInfinity)
		{
			if (boardIsFull)
				testGameOver = true;
		}
			
			

	}
	public void ShowRanking (int rank)
	{
		if (currentLoader != null)
			Destroy (currentLoader);

		// The rank is shown only while the new-score panel is still up; the loader is removed
		// either way.
		if (gameNewScoreObj.activeSelf)
		{
			rankingInfo.ShowRank (rank);
		}
	}
	private void ManageGameOver ()
	{
		// Every occupied square is told the game ended.
		for (int i = 0; i < squares.GetLength (0); i ++)
		{
			for (int j = 0; j < squares.GetLength (1); j ++)
			{
				if (board [i, j] > 0)
					squares [i, j].GameEnded ();
			}
		}

		// Adventure never records a high score. Other modes store it in their highScores slot and
		// submit it to a leaderboard, with small sent to board 1 and medium to board 0.
		if (boardType != BoardType.adventure && score > highScore)
		{
			gameNewScoreObj.SetActive (true);
			highScore = score;
			uiScore.ping = true;
			if (boardType == BoardType.small)
			{
				highScores [0] = highScore;
				playSocial.AddScore (1, highScore);
			}
			else if (boardType == BoardType.medium)
			{
				highScores [1] = highScore;
				playSocial.AddScore (0, highScore);
			}
			else if (boardType == BoardType.large)
			{
				highScores [2] = highScore;
				playSocial.AddScore (2, highScore);
			}
			else if (boardType == BoardType.other)
			{
				highScores [3] = highScore;
				playSocial.AddScore (3, highScore);
			}
			else if (boardType == BoardType.quest)
			{
				highScores [4] = highScore;
				playSocial.AddScore (4, highScore);
			}			
			else if (boardType == BoardType.fast)
			{
				highScores [5] = highScore;
				playSocial.AddScore (5, highScore);
			}
			currentLoader = Instantiate (loaderPref, Vector3.zero, Quaternion.identity);
		}		
		else 
			gameOverObj.SetActive (true);

		// The run's save slot is cleared so the mode starts fresh next time. Quest also resets its
		// level, and fast and adventure drop their saved timers.
		if (timerInfo.gameObject.activeSelf)
			timerInfo.gameObject.SetActive (false);
		//return to start menu, delete save everywhere
		if (boardType == BoardType.small)
			levels [0] = new SaveBoard ();
		else if (boardType == BoardType.medium)
			levels [1] = new SaveBoard ();
		else if (boardType == BoardType.large)
			levels [2] = new SaveBoard ();
		else if (boardType == BoardType.other)
			levels [3] = new SaveBoard ();
		else if (boardType == BoardType.quest)		
		{
			levels [4] = new SaveBoard ();
			questLevel = 0;
		}
		else if (boardType == BoardType.fast)
		{	
			levels [5] = new SaveBoard ();
			chrono = float.PositiveInfinity;
		}
		else if (boardType == BoardType.adventure)
		{
			advNoLevel = 0;
			advLevel = new SaveBoard ();
			chronoAdv = float.PositiveInfinity;			
		}

		score = 0;
		
		Save();

		boutonBackObj.SetActive (false);
		boutonRestartObj.SetActive (false);
		boutonTutoCell.SetActive (false);

		askBackObj.SetActive (true);

		// GoRestart and CancelRestart do nothing for 0.75 s, so a tap already in progress does not
		// skip the game-over screen.
		waitForRestart = Time.time + 0.75f;

		soundControl.PlayGameOver();
	}

	//Ajoute des croix dans le board
	private void AddCells ()
	{
		// Random.Range excludes its upper bound: small adds 2–3 pieces, medium 3–4, large 3–5,
		// other modes 2–4. Calls add to any batch already pending, and nextCell = 0 places the
		// first piece at once.
		nextCell = 0;
		if (boardType == BoardType.small)
		{
			cellsToAdd += Random.Range (2, 4);
		}
		else if (boardType == BoardType.medium)
		{
			cellsToAdd += Random.Range (3, 5);
		} 
		else if (boardType == BoardType.other)
		{
			cellsToAdd += Random.Range (2, 5);	
		}
		else if (boardType == BoardType.quest)
		{
			cellsToAdd += Random.Range (2, 5);	
		}
		else if (boardType == BoardType.fast)
		{
			cellsToAdd += Random.Range (2, 5);	
		}
		else if (boardType == BoardType.adventure)
		{
			cellsToAdd += Random.Range (2, 5);	
		}
		else 
		{
			cellsToAdd += Random.Range (3, 6);	
		}
		// Refreshing the empty-cell snapshot here means AddCell picks from cells that are free
		// now.
		theEmptyTiles = Tiles (0);
	}
	//choix de la figure a spawn
	private int RollFigure() 
	{
		// rand is 1 to 101: 1–34 gives 1, 35–67 gives 2, 68–83 gives 4, and 84–99 gives 8. Only
		// 100 and 101, about 2%, reach the specials below.
		int rand = Random.Range (1, 102);

		if (rand <= 34)
			return 1;
		if (rand <= 67)
			return 2;	
		if (rand <= 83)
			return 4;				
		if (rand <= 99)
			return 8;

		//pour pe pas pourr des le debbu
		if (score < 100)
		{
			// Below 100 points, a special roll becomes a 1 or a 2.
			return Random.Range (1, 3);
		}
			

		// rand2 is 1 to 5: void, bright, wall, sticky, or dark. Void, bright and sticky fall back
		// to a 1 or 2 when one is already flagged; dark has no limit.
		int rand2 = Random.Range (1, 6);
		switch (rand2)
		{
			case 1:
				if (hasEmp)
				{
					return Random.Range (1, 3);
				}
				hasEmp = true;
				return 3;
			case 2:
				if (hasBright)
				{
					return Random.Range (1, 3);
				}
				hasBright = true;
				return 6;
			case 3:
				// A wall is replaced by a void, itself limited to one, when three walls exist, in
				// fast mode, or on adventure levels where level % 5 is 3.
				if (walls >= 3 || boardType == BoardType.fast || (boardType == BoardType.adventure && advNoLevel % 5 == 3))
				{
					if (hasEmp)
					{
						return Random.Range (1, 3);
					}
					hasEmp = true;
					return 3;
				}
				walls ++;
				return 7;

			case 4:
				if (hasSticky)
				{
					return Random.Range (1, 3);
				}
				hasSticky = true;
				return 9;
			
			default:
				return 5;
		}
	}




	public void EndFadeIn ()
	{		
		//passage vers le start menu au demarage du jeu
		if (currentLoader != null)
			Destroy (currentLoader);

		if (rankingInfo.gameObject.activeSelf)
			rankingInfo.gameObject.SetActive (false);

		// Coming from the menu, this builds the board: resume with LoadBoard, start an adventure
		// level behind its card, or generate a new board.
		if (onMenu)
		{
			if (boardParent != null)
					Destroy(boardParent);

			if (boutons != null)
				Destroy (boutons.gameObject);

			boutonBackModeObj.SetActive (false);
			askBackObj.SetActive (false);
			titleObj.SetActive (false);
			socialBoutons.SetActive (false);

			if (willLoad)
			{
				LoadBoard ();
			}
			else 
			{
				if (boardType == BoardType.adventure)
				{
					// The empty layout only sits behind the level card. GoLevel builds the
					// playable board after the key press.
					MakeEmptyBoard();
					AdvShowLevel();
				}
				else
					MakeBoard ();		
			}

			onLevel = true;
			onMenu = false;
		}
		else 
		{
			// From a level, the fade returns to the start menu and hides the end panels.
			if (onLevel)
			{
				askBackObj.SetActive (false);
				ShowStartMenu();
				SocialBoutons (playSocial.onGooglePlay);
				gameOverObj.SetActive (false);
				gameNewScoreObj.SetActive (false);
				onLevel = false;
				onMenu = true;
			}			
		}

		// Every completed fade-in is followed by a fade-out that reveals the new screen.
		uiFader.FadeOut();
	}

	public void EndFadeOut ()
	{
	}

	public bool WillResume (int index)
	{
		// -1 is the free-mode entry and never resumes; any other negative index means the
		// adventure.
		if (index < 0)
		{
			if (index == -1)
				return false;
			return advLevel.exists;
		}

		return levels [index].exists;
	}

	private void ShowFreeMenu ()
	{
		// Swaps the mode menu for the board-selection buttons and shows the back-to-modes button.
		boutons.BroadcastMessage ("Ignore");
		if (boutons != null)
				Destroy (boutons.gameObject);
		GameObject thatObj = Instantiate (boutonsBoardPref, Vector3.zero, Quaternion.identity);
		boutons = thatObj.GetComponent <UiMover>();

		boutonHowToObj.SetActive (false);
		boutonCreditsObj.SetActive (false);
		boutonResetObj.SetActive (false);
		boutonBackModeObj.SetActive (true);
		boutonTutoCell.SetActive (false);
	}

	public void SocialBoutons (bool onOff)
	{
		socialBoutons.SetActive (onOff);
	}

	private void ShowAch ()
	{
		playSocial.AchievementUi();
	}

	private void ShowLadder ()
	{
		playSocial.LadderUi();
	}

	private void ShowLadderLevel ()
	{
		// Same leaderboard numbering as ManageGameOver. Adventure has no board and passes -1.
		int ladderInt = -1;
		
		if (boardType == BoardType.medium)
		{
			ladderInt = 0;
		}
		else if (boardType == BoardType.small)
		{
			ladderInt = 1;
		}
		else if (boardType == BoardType.large)
		{
			ladderInt = 2;
		}
		else if (boardType == BoardType.other)
		{
			ladderInt = 3;
		}
		else if (boardType == BoardType.quest)
		{
			ladderInt = 4;
		}	
		else if (boardType == BoardType.fast)
		{
			ladderInt = 5;
		}	

		playSocial.LadderUi (ladderInt);
	}

	private void BackMode ()
	{
		boutonBackModeObj.SetActive (false);
		boutons.BroadcastMessage ("Ignore");
        ShowStartMenu();
	}

	private void ShowStartMenu ()
	{
		if (boardParent != null)
					Destroy(boardParent);

		if (boutons != null)
				Destroy (boutons.gameObject);

				
		cam.orthographicSize = 5f;
		GameObject thatObj = Instantiate (modePref, Vector3.zero, Quaternion.identity);
		boutons = thatObj.GetComponent <UiMover>();

		// The reset button appears only when there is something to reset: any high score or an
		// adventure in progress.
		if (highScores [0] + highScores [1] + highScores [2] + highScores [3] + highScores [4] + highScores [5] == 0 && !advLevel.exists)
			boutonResetObj.SetActive (false);
		else 
			boutonResetObj.SetActive (true);

		titleObj.SetActive (true);
		uiScore.gameObject.SetActive (false);
		highScoreObj.SetActive (false);
		rankingInfo.gameObject.SetActive (false);
		boutonBackObj.SetActive (false);
		boutonRestartObj.SetActive (false);
		boutonBackModeObj.SetActive (false);
		unlockGoalInfo.gameObject.SetActive (false);
		timerInfo.gameObject.SetActive (false);
		levelInfo.gameObject.SetActive (false);
		advTimerInfo.gameObject.SetActive (false);
		boutonHowToObj.SetActive (true);
		// Calls LimitUse with 0.75 on the how-to button through SendMessage.
		boutonHowToObj.SendMessage ("LimitUse", 0.75f);
		boutonCreditsObj.SetActive (true);		
		boutonTutoCell.SetActive (false);

	}

	public void ChoseBoard (int index)
	{
		// -2 starts the adventure and -1 opens the free menu. Other indexes are save and
		// high-score slots, resumed if a saved game exists.
		soundControl.PlayXyloNote();

		if (index == -2)
		{			
			StartAdventure ();
			return;
		}

		if (index == -1)
		{
			ShowFreeMenu();
			return;
		}

		if (levels [index].exists)
		{
			switch (index)
			{
				case 0:
					boardType = BoardType.small;
				break;
				case 1:
					boardType = BoardType.medium;
				break;
				case 2:
					boardType = BoardType.large;
				break;
				case 4:
					boardType = BoardType.quest;
					questLevel = save.questLevel;
					tileQuest = save.levels [4].questTile;
				break;
				case 5:
					boardType = BoardType.fast;
				break;
				default:
					boardType = BoardType.other;
					// Saved styles are 2 + otherType, so subtracting 2 recovers the layout.
					otherType = levels [index].style - 2;
				break;
			}
			highScore = highScores [index];			
			boutons.BroadcastMessage ("Ignore");
			willLoad = true;
			uiFader.FadeIn();
		}
		else 
		{
			switch (index)
			{
				case 1:
					boardType = BoardType.medium;
					break;
				case 2:
					boardType = BoardType.large;
					break;
				case 3:
					boardType = BoardType.other;
					break;
				case 4:
					boardType = BoardType.quest;
					break;
				case 5:
					boardType = BoardType.fast;
					break;
				default:
					boardType = BoardType.small;
					break;
			}
			highScore = highScores [index];			
			boutons.BroadcastMessage ("Ignore");
			willLoad = false;
			uiFader.FadeIn();
		}
	}

	/// <summary>
	/// Read by EndFadeIn to choose between rebuilding from the save and generating a new board.
	/// </summary>
	bool willLoad;

	private void StartAdventure ()
	{
		// A saved adventure is resumed. Otherwise play starts at the highest level reached.
		willLoad = advLevel.exists;

		boardType = BoardType.adventure;


		boutons.BroadcastMessage ("Ignore");
		if (!willLoad)
		{
			advNoLevel = advHighestLevel;
		}

		boardType = BoardType.adventure;
		uiFader.FadeIn();
	}

	private void MenuEnd (GameObject obj)
	{
		Destroy (obj);
	}


	/// <summary>
	/// Rebuilds a saved board. Special flags and the wall count are recomputed from the saved
	/// cells.
	/// </summary>
	private void LoadBoard ()
	{
		walls = 0;
		hasEmp = false;
		hasBright = false;
		hasSticky = false;

		boardParent = Instantiate (boardParentPref, transform);

		unlockOnceOnly = false;
		//regeneration position camera
		transform.position = Vector3.zero;


		// Slot in levels to restore: small 0, medium 1, large 2, other 3, quest 4, fast 5.
		int otherToGive = 0;
		resolveQueue = new List<Tile>();
		addCellQueue = new List<bool>();

		Hexaboard hexa = new Hexaboard (advNoLevel);
		if (boardType == BoardType.small)
		{
			height = 5;
			width = 5;
			circle = true;
			cam.orthographicSize = 4.3f;
		}
		else if (boardType == BoardType.medium)
		{
			height = 7;
			width = 5;
			circle = true;
			cam.orthographicSize = 4.3f;
			otherToGive = 1;
		}
		else if (boardType == BoardType.quest)
		{
			height = 7;
			width = 5;
			circle = false;
			cam.orthographicSize = 4.3f;	
			otherToGive = 4;
		}
		else if (boardType == BoardType.fast)
		{
			height = 7;
			width = 5;
			circle = true;
			cam.orthographicSize = 4.3f;
			otherToGive = 5;
			// Resumes the wall countdown with the seconds left when the game was saved.
			nextWall = Time.time + chrono;
			timerInfo.gameObject.SetActive (true);		
			timerInfo.textT.text = Mathf.CeilToInt (chrono).ToString ();
		}
		
		else if (boardType == BoardType.adventure)
		{
			height = hexa.height;
			width = hexa.width;		
			if (height >= 8)
			{
				cam.orthographicSize = 5f;
			}
			else 
			{
				cam.orthographicSize = 4.3f;
			}

			if (hexa.asteroid || hexa.race)
			{
				nextWall = Time.time + chronoAdv;
				timerInfo.gameObject.SetActive (true);
				timerInfo.textT.text = Mathf.CeilToInt (chronoAdv).ToString ();
			}		
			else 
			{
				timerInfo.gameObject.SetActive (false);
			}

			if (hexa.timed)
			{
				// Timed levels resume from the saved remaining time.
				levelTimer = chronoAdv;
				advTimerInfo.gameObject.SetActive (true);
				timerAnimator.SetTrigger ("scale");
				SetAdvTimer();
			}
				

			goal = Mathf.RoundToInt (save.finishedAdv * 0.05f * hexa.objective) + hexa.objective;
			if (testAdvMode)
				goal = goal / 10;

			levelInfo.gameObject.SetActive (true);
			levelInfo.textT.text = (Application.systemLanguage == SystemLanguage.French ? "Niveau " : "Level ") + advNoLevel.ToString();
		}
		else 
		{
			height = 8;
			width = 5;
			circle = false;
			cam.orthographicSize = 5f;	
			if (boardType == BoardType.large)
				otherToGive = 2;
			else 
				otherToGive = 3;			
		}
		

		board = new int [width, height];
		walkable = new bool [width, height];
		squares = new Square [width, height];
		

		// Cells holding -1 get no Square, which keeps the off-board holes of circle and layout
		// boards.
		for (int j = 0; j < walkable.GetLength(0); j ++)
		{			
			for (int i = 0; i < walkable.GetLength(1); i ++)
			{
				if (boardType == BoardType.adventure)
				{
					
					int figure = advLevel.array [j, i];
					board [j, i] = figure;
					walkable [j, i] = figure == 0;

					if (figure >= 0)
					{
						// Example for height 7, width 5, size 1: cell (1, 2) sits at x = -2 + 1 =
						// -1 and y = -7 + (4 + 1) = -2. Odd columns are shifted up by one unit.
						float posY = (height) * (-physicSizey) + (i * 2 + (j % 2)) * physicSizey;
						Vector3 pos = new Vector3 ((width / 2) * (-physicSizeX) + (j * physicSizeX), posY, 0);
						GameObject square = Instantiate (squarePref, pos, Quaternion.identity);
						square.transform.SetParent (boardParent.transform);
						squares [j, i] = square.GetComponent <Square>();
						squares [j, i].figure = figure;
						squares [j, i].tile = new Tile (j, i);
						if (figure == 7)
							walls ++;
						else if (figure == 6)
							hasBright = true;
						else if (figure == 3)
							hasEmp = true;
						else if (figure == 9)
							hasSticky = true;
					}
				}
				else 
				{
					board [j, i] = levels [otherToGive].array [j, i];	
					walkable [j, i] = board [j, i] == 0;
					
					if (board [j, i] >= 0)
					{
						float posY = (height) * (-physicSizey) + (i * 2 + (j % 2)) * physicSizey;
						Vector3 pos = new Vector3 ((width / 2) * (-physicSizeX) + (j * physicSizeX), posY, 0);
						GameObject square = Instantiate (squarePref, pos, Quaternion.identity);
						square.transform.SetParent (boardParent.transform);
						squares [j, i] = square.GetComponent <Square>();
						squares [j, i].figure = board [j, i];
						squares [j, i].tile = new Tile (j, i);
						if (boardType == BoardType.quest && j == tileQuest.x && i == tileQuest.y)
							squares [j, i].quest = true;

						if (board [j, i] == 7)
						{
							walls ++;
						}
						else if (board [j, i] == 6)
						{
							hasBright = true;
						}
						else if (board [j, i] == 3)
						{
							hasEmp = true;
						}
						else if (board [j, i] == 9)
						{
							hasSticky = true;
						}
					}
				}
			}
		}

		// Quest flags are not in the board array, so quest levels (level % 5 == 4) restore them
		// from the separate tile list.
		if (boardType == BoardType.adventure && advNoLevel % 5 == 4)
		{
			foreach (Tile t in save.advQuestTiles.tiles)
			{
				squares [t.x, t.y].quest = true;
			}				
		}

		transform.position = new Vector3 (0, 0.5f, 0);
		
		
		uiScore.gameObject.SetActive (true);
		highScoreObj.SetActive (true);

		boutonBackObj.SetActive (true);
		boutonRestartObj.SetActive (false);

		boutonCreditsObj.SetActive (false);
		boutonHowToObj.SetActive (false);
		boutonResetObj.SetActive (false);
		uiScore.ping = false;
		if (boardType == BoardType.adventure)
		{
			uiHigh.high = false;
			highScoreT.text = goal.ToString();
			// The saved score is restored for the adventure level or for the board's slot.
			score = advLevel.points;	

		}
		else
		{
			uiHigh.high = true;
			highScoreT.text = highScore.ToString();	
			score = levels[otherToGive].points;
		}
			
		SetUnlockGoal();
		uiScore.instantScore = score;
		gameNewScoreObj.SetActive (false);
		gameOverObj.SetActive (false);
		boutonTutoCell.SetActive (false);
	}

	private void SetUnlockGoal ()
	{
		// Each board shows the score that unlocks the next one: medium 600, small 400, large 2500,
		// other 800, quest 4000. These match CheckUnlocks and CanLevel.
		if ((boardType != BoardType.adventure && boardType != BoardType.fast) && boardType == BoardType.medium && highScore < 600)
		{
			unlockGoalInfo.gameObject.SetActive (true);
			unlockGoalInfo.textT.text = "600";
		}						
		else if ((boardType != BoardType.adventure && boardType != BoardType.fast) && boardType == BoardType.small && highScore < 400)
		{
			unlockGoalInfo.gameObject.SetActive (true);
			unlockGoalInfo.textT.text = "400";
		}
		else if ((boardType != BoardType.adventure && boardType != BoardType.fast) && boardType == BoardType.large && highScore < 2500)
		{
			unlockGoalInfo.gameObject.SetActive (true);
			unlockGoalInfo.textT.text = "2500";
		}
		else if ((boardType != BoardType.adventure && boardType != BoardType.fast) && boardType == BoardType.other && highScore < 800)
		{
			unlockGoalInfo.gameObject.SetActive (true);
			unlockGoalInfo.textT.text = "800";
		}
		else if ((boardType != BoardType.adventure && boardType != BoardType.fast) && boardType == BoardType.quest && highScore < 4000)
		{
			unlockGoalInfo.gameObject.SetActive (true);
			unlockGoalInfo.textT.text = "4000";
		}
		else 
		{
			unlockGoalInfo.gameObject.SetActive (false);
		}
	}

	//generateur de gameo for levele ; only pour eviter les cascade d'index
	private void MakeEmptyBoard ()
	{
		// Lays out the adventure grid from the level's config with every Square showing empty,
		// while board keeps the config values.
		boardParent = Instantiate (boardParentPref, transform);
		transform.position = Vector3.zero;

		// A game over leaves advNoLevel at 0, so level 1 is used in that case.
		Hexaboard hexa = new Hexaboard (Mathf.Max (advNoLevel, 1));
		height = hexa.height;
		width = hexa.width;		
		if (height >= 8)
		{
			cam.orthographicSize = 5f;
		}
		else 
		{
			cam.orthographicSize = 4.3f;
		}		

		board = new int [width, height];
		walkable = new bool [width, height];
		squares = new Square [width, height];
		for (int j = 0; j < walkable.GetLength(0); j ++)
		{			
			for (int i = 0; i < walkable.GetLength(1); i ++)
			{
				walkable [j, i] = hexa.config [j, i] == 0;
				int figure = hexa.config [j, i];				
				board [j, i] = figure;

				if (figure >= 0)
				{
					float posY = (height) * (-physicSizey) + (i * 2 + (j % 2)) * physicSizey;
					Vector3 pos = new Vector3 ((width / 2) * (-physicSizeX) + (j * physicSizeX), posY, 0);
					GameObject square = Instantiate (squarePref, pos, Quaternion.identity);
					square.transform.SetParent (boardParent.transform);
					squares [j, i] = square.GetComponent <Square>();
					squares [j, i].figure = 0;
					squares [j, i].tile = new Tile (j, i);
				}
			}
		}
		transform.position = new Vector3 (0, 0.5f, 0);

		uiScore.gameObject.SetActive (true);
		uiScore.Reset();
		highScoreObj.SetActive (true);
		uiHigh.high = false;

		// Computes the goal so the card can show the target before the board is played.
		goal = Mathf.RoundToInt (save.finishedAdv * 0.05f * hexa.objective) + hexa.objective;
		highScoreT.text = goal.ToString ();

		boutonBackObj.SetActive (true);
		boutonRestartObj.SetActive (false);

		boutonHowToObj.SetActive (false);
		boutonCreditsObj.SetActive (false);
		boutonResetObj.SetActive (false);
		gameNewScoreObj.SetActive (false);
		gameOverObj.SetActive (false);
		boutonTutoCell.SetActive (false);




	}

	//generation aleatoire des plateaux de jeu
	private void MakeBoard ()
	{
		// Builds a new board: it sizes it per mode, cuts holes, and queues the first pieces.
		walls = 0;
		hasEmp = false;
		hasBright = false;
		hasSticky = false;

		boardParent = Instantiate (boardParentPref, transform);

		unlockOnceOnly = false;
		//regeneration position camera
		transform.position = Vector3.zero;

		//generation aleatoire de la grille
		otherType = 0;
		resolveQueue = new List<Tile>();
		addCellQueue = new List<bool>();
		Hexaboard hexa = new Hexaboard (advNoLevel);
		if (boardType == BoardType.small)
		{
			height = 5;
			width = 5;
			circle = true;
			cam.orthographicSize = 4.3f;
		}
		else if (boardType == BoardType.medium)
		{
			height = 7;
			width = 5;
			circle = true;
			cam.orthographicSize = 4.3f;
		}
		else if (boardType == BoardType.large)
		{
			height = 8;
			width = 5;
			circle = false;
			cam.orthographicSize = 5f;			
		}
		else if (boardType == BoardType.other)
		{
			height = 8;
			width = 5;
			circle = false;
			cam.orthographicSize = 5f;	
			// Picks one of the three layouts in IsOutType at random.
			otherType = Random.Range (1, 4);
		}
		else if (boardType == BoardType.quest)
		{
			height = 7;
			width = 5;
			circle = false;
			cam.orthographicSize = 4.3f;	
			// Quest starts at level 0. QuestNextLevel below raises it to 1 and shows the card, and
			// GoLevel places the pieces after the key press.
			questLevel = 0;		
		}
		else if (boardType == BoardType.fast)
		{
			height = 7;
			width = 5;
			circle = true;
			cam.orthographicSize = 4.3f;	
			// Fast mode adds a wall every 30 seconds from the start.
			nextWall = Time.time + 30;
			timerInfo.gameObject.SetActive (true);		
			timerInfo.textT.text = "30";
		}
		
		else if (boardType == BoardType.adventure)
		{
			height = hexa.height;
			width = hexa.width;		
			if (height >= 8)
			{
				cam.orthographicSize = 5f;
			}
			else 
			{
				cam.orthographicSize = 4.3f;
			}

			if (hexa.asteroid || hexa.race)
			{
				nextWall = Time.time + 30;
				timerInfo.gameObject.SetActive (true);
				timerInfo.textT.text = "30";
			}		
			else 
			{
				timerInfo.gameObject.SetActive (false);
			}

			if (hexa.timed)
			{
				// A new timed level starts from the level's full time.
				levelTimer = hexa.time;
				advTimerInfo.gameObject.SetActive (true);
				timerAnimator.SetTrigger ("scale");
				SetAdvTimer();
			}
				

			goal = Mathf.RoundToInt (save.finishedAdv * 0.05f * hexa.objective) + hexa.objective;
			if (testAdvMode)
				goal = goal / 10;
		}
		
		board = new int [width, height];
		walkable = new bool [width, height];
		squares = new Square [width, height];
		
		for (int j = 0; j < walkable.GetLength(0); j ++)
		{			
			for (int i = 0; i < walkable.GetLength(1); i ++)
			{
				if (boardType == BoardType.adventure)
				{
					
					// Adventure cells take the config value directly. Non-zero codes start
					// occupied, and negative ones get no Square.
					walkable [j, i] = hexa.config [j, i] == 0;
					int figure = hexa.config [j, i];
					

					board [j, i] = figure;

					if (figure >= 0)
					{
						float posY = (height) * (-physicSizey) + (i * 2 + (j % 2)) * physicSizey;
						Vector3 pos = new Vector3 ((width / 2) * (-physicSizeX) + (j * physicSizeX), posY, 0);
						GameObject square = Instantiate (squarePref, pos, Quaternion.identity);
						square.transform.SetParent (boardParent.transform);
						squares [j, i] = square.GetComponent <Square>();
						squares [j, i].figure = board [j, i];
						squares [j, i].tile = new Tile (j, i);
					}
				}
				else
				{

					// Cells outside the circle or the chosen layout become -1 holes with no
					// Square.
					if ((circle && IsOutCircle (j, i)) || (otherType > 0 && IsOutType (j, i, otherType)))
					{
						walkable [j, i] = false;
						board [j, i] = -1; //sert en debug dans editeur pour la non visibilite des cases
					}
					else 
					{
						walkable [j, i] = true;
						board [j, i] = 0; //sert en debug dans editeur pour la non visibilite des cases
						float posY = (height) * (-physicSizey) + (i * 2 + (j % 2)) * physicSizey;
						Vector3 pos = new Vector3 ((width / 2) * (-physicSizeX) + (j * physicSizeX), posY, 0);
						GameObject square = Instantiate (squarePref, pos, Quaternion.identity);	
						square.transform.SetParent (boardParent.transform);				
						squares [j, i] = square.GetComponent <Square>();
						squares [j, i].figure = board [j, i];
						squares [j, i].tile = new Tile (j, i);
					}
				}
			}
		}

		if (boardType == BoardType.adventure)
		{
			// Adventure quest pieces come from the level definition.
			foreach (Tile t in hexa.questTiles)
			{
				squares [t.x, t.y].quest = true;
			}				
		}

		transform.position = new Vector3 (0, 0.5f, 0);

		uiScore.gameObject.SetActive (true);
		uiScore.Reset();
		highScoreObj.SetActive (true);
		

		if (boardType == BoardType.adventure)
		{
			uiHigh.high = false;
			highScoreT.text = goal.ToString();
		}
		else
		{
			uiHigh.high = true;
			highScoreT.text = highScore.ToString();	
		}
			
		SetUnlockGoal();
		
		boutonBackObj.SetActive (true);
		boutonRestartObj.SetActive (false);

		boutonHowToObj.SetActive (false);
		boutonCreditsObj.SetActive (false);
		boutonResetObj.SetActive (false);
		gameNewScoreObj.SetActive (false);
		gameOverObj.SetActive (false);
		boutonTutoCell.SetActive (false);

		if (boardType == BoardType.quest)
			QuestNextLevel();
		else
		{
			// Two spawn batches stack, so a new small board starts with 4 to 6 pieces.
			AddCells();
			AddCells();
		}


	}

	//case a eviter board other	
	private bool IsOutType (int x, int y, int other)
	{
		// Holes for the 5 × 8 layouts. Layout 1 cuts x = 0 and x = 4 at rows 3–4 and x = 2 at rows
		// 0–1 and 6–7. Layout 2 cuts x = 2 at rows 2–5. Layout 3 cuts row 3 except x = 2, and row
		// 4 at x = 0 and x = 4.
		switch (other)
		{
			case 1:
				if (x == 0)
				{
					if (y == 3 || y == 4)
						return true;
				}
				else if (x == 2)
				{
					if (y <= 1 || y >= 6)
						return true;
				}
				else if (x == 4)
				{
					if (y == 3 || y == 4)
						return true;
				}

				return false;
			case 2:
				if (x == 2)
				{
					if (y >= 2 && y <= 5)
						return true;
				}
			
				return false;
			case 3:
				if (y == 3)
				{
					if (x <= 1 || x >= 3)
						return true;
				}
				else if (y == 4)
				{
					if (x == 0 || x == 4)
						return true;
				}

				return false;
			default:
				return false;
		}
	}
	
	private bool IsOutCircle (int x, int y)
	{
		// Trims the corners: row 0 loses its first and last cells, and the last row loses two from
		// each side. At width 5 this leaves x 1–3 and only x = 2.
		if (y == 0)
		{
			if (x == 0 || x == width - 1)
				return true;
		}
		else if (y == height - 1)
		{
			if (x <= 1 || x >= width - 2)
				return true;
		}

		return false;
	}

	public bool CanLevel (int index)
	{
		// Unlock chain by menu index: 0 needs medium ≥ 600, 2 needs small ≥ 400, 3 needs large ≥
		// 2500, 4 needs other ≥ 800, 5 needs quest ≥ 4000. Index 1 and any others are always open.
		if (unlockAll)
			return true;

		switch (index)
		{
			case 0:
				return highScores [1] >= 600;
			case 2:
				return highScores [0] >= 400;
			case 3:
				return highScores [2] >= 2500;
			case 4:
				return highScores [3] >= 800;
			case 5:
				return highScores [4] >= 4000;
		}
		
		return true;
	}

	public string BoutonModeString (int index)
	{
		if (index == -2)
		{
			// The adventure button shows the highest level reached, or nothing before the first
			// run.
			if (advHighestLevel <= 0)
				return string.Empty;
			else if (Application.systemLanguage == SystemLanguage.French)
				return "Niveau " + advHighestLevel.ToString();
			else 
			return "Level " + advHighestLevel.ToString();
		}
		else if (index == -1)
		{
			if (Application.systemLanguage == SystemLanguage.French)
				return "Débloqués : " + CountUnlocks().ToString() + " / 5";
			else 
				return "Unlocks : " + CountUnlocks().ToString() + " / 5";
		}

		return string.Empty;
	}

	private int CountUnlocks ()
	{
		// Counts the same five thresholds as CanLevel, for the "x / 5" label.
		int count = 0;
		
		if (highScores [1] >= 600)
			count ++;

		if (highScores [0] >= 400)
			count ++;

		if (highScores [2] >= 2500)
			count ++;

		if (highScores [3] >= 800)
			count ++;

		if (highScores [4] >= 4000)
			count ++;															

		return count;
	}

	public void CheckUnlocks ()
	{
		// The first time the board's threshold is crossed, the score is stored as its high score
		// and saved at once. The next board's mover is shown for 8 with ShowFor.
		if (boardType == BoardType.medium && highScore < 600 && score >= 600)
		{
			smallMover.ShowFor (8);
			unlockOnceOnly = true;
			highScores [1] = score;
			highScore = score;
			unlockGoalInfo.gameObject.SetActive (false);
			soundControl.PlayWin();
			Save();
		}
		else if (boardType == BoardType.small && highScore < 400 && score >= 400)
		{
			largeMover.ShowFor (8);
			unlockOnceOnly = true;
			highScores [0] = score;
			highScore = score;
			unlockGoalInfo.gameObject.SetActive (false);	
			soundControl.PlayWin();
			Save();	
		}
		else if (boardType == BoardType.large && highScore < 2500 && score >= 2500)
		{
			specialMover.ShowFor (8);
			unlockOnceOnly = true;
			highScores [2] = score;
			highScore = score;
			unlockGoalInfo.gameObject.SetActive (false);
			soundControl.PlayWin();
			Save();		
		}
		else if (boardType == BoardType.other && highScore < 800 && score >= 800)
		{
			questMover.ShowFor (8);
			unlockOnceOnly = true;
			highScores [3] = score;
			highScore = score;
			unlockGoalInfo.gameObject.SetActive (false);
			soundControl.PlayWin();
			Save();
		}
		else if (boardType == BoardType.quest && highScore < 4000 && score >= 4000)
		{
			fastMover.ShowFor (8);
			unlockOnceOnly = true;
			highScores [4] = score;
			highScore = score;
			unlockGoalInfo.gameObject.SetActive (false);	
			soundControl.PlayWin();
			Save();		
		}
	}


	public int NextUnlock ()
	{
		// Position of the first locked board in the unlock chain (0 to 4), or -1 when all are
		// open.
		if (!CanLevel ( 0))
			return 0;
		if (!CanLevel ( 2))
			return 1;
		if (!CanLevel ( 3))
			return 2;
		if (!CanLevel ( 4))
			return 3;	
		if (!CanLevel ( 5))
			return 4;
		return -1;
	}

	#region boutons

	private void AskForReset	()
	{
		// Shows the reset confirmation; GoReset or CancelReset closes it.
		askResetObj.SetActive (true);	
	}

	private void GoReset ()
	{		

		askResetObj.SetActive (false);
		// Replaces all progress with a fresh Save, writes it to disk, and reloads scene 1.
		save = new Save ();
		levels = save.levels;
		highScores [0] = 0;
		highScores [1] = 0;
		highScores [2] = 0;
		highScores [3] = 0;
		highScores [4] = 0;
		highScores [5] = 0;
		advHighestLevel = 1;
		chrono = float.PositiveInfinity;
		chronoAdv = float.PositiveInfinity;
		advLevel = new SaveBoard ();
		Save ();		
		SceneManager.LoadScene (1);
	}

	private void CancelReset ()
	{
		askResetObj.SetActive (false);
	}

	private void Restart ()
	{
		askBackObj.SetActive (true);
	}

	private void GoBack ()
	{
		// Leaving a board keeps it resumable when it has points or is an adventure level.
		if (score > 0 || boardType == BoardType.adventure)
			SaveCurrentLevel ();
		SceneManager.LoadScene (1);
	}

	private void GoRestart ()
	{
		// Ignored until the game-over delay has passed. onMenu = true makes the fade build a new
		// board rather than resume.
		if (waitForRestart < Time.time)
		{
			// An adventure restart begins at the highest level reached.
			advNoLevel = advHighestLevel;
			waitForRestart = float.PositiveInfinity;
			willLoad = false;
			onMenu = true;
			uiFader.FadeIn();
		}
			
	}

	private void CancelRestart()
	{
		// Same delay guard. With onLevel still set, the fade returns to the start menu.
		if (waitForRestart < Time.time)
		{
			waitForRestart = float.PositiveInfinity;
			uiFader.FadeIn();
		}
	}

	private void Credits ()
	{
		creditsObj.Show();
	}

	private void HowTo ()
	{
		howToObj.Show();
	}

	private void BackHowTo()
	{
		howToObj.Back();
	}

	private void NextHowTo ()
	{
		howToObj.Next();
	}

	#endregion boutons

	public int stars
	{
		get 
		{
			// Number of finished adventure runs, read from the save data.
			return save.finishedAdv;
		}
	}

	private void OnApplicationFocus (bool hasFocus)
	{
		// Losing focus during play saves the board once, if it has points and no end panel is
		// shown.
		if (hasFocus)
			hasSaved = false;
		else if (!hasSaved)
		{				
			if (!gameNewScoreObj.activeSelf && !gameOverObj.activeSelf && onLevel)
			{
				if (score > 0)
				{
					SaveCurrentLevel ();
					hasSaved = true;
				}			
			}
		}
			
	}

	#region save

	private void SaveCurrentLevel ()
	{
		// Style codes stored with each board: 0, 1, 2, 2 + otherType for layout boards, and 5 for
		// fast. Quest stores its tile, and the adventure uses -2.
		if (boardType == BoardType.small)
			save.levels [0] = new SaveBoard (0, score, board);
		else if (boardType == BoardType.medium)
			save.levels [1] = new SaveBoard (1, score, board);
		else if (boardType == BoardType.large)
			save.levels [2] = new SaveBoard (2, score, board);
		else if (boardType == BoardType.other)
			save.levels [3] = new SaveBoard (2 + otherType, score, board);
		else if (boardType == BoardType.quest)
			save.levels [4] = new SaveBoard (score, board, tileQuest);
		else if (boardType == BoardType.fast)
		{
			save.levels [5] = new SaveBoard (5, score, board);
			// Stores the seconds left before the next wall, which LoadBoard adds back onto
			// Time.time.
			save.chrono = nextWall - Time.time;
		}
		else if (boardType == BoardType.adventure)
		{
			advLevel = new SaveBoard (-2, score, board);
			// Adventure levels where level % 5 is 0 save the level timer; the others save the wall
			// countdown.
			if (advNoLevel % 5 == 0)
				save.chronoAdv = levelTimer;
			else 
				save.chronoAdv = nextWall - Time.time;

			if (advNoLevel % 5 == 4) //quest level
			{
				List<Tile> tiles = new List<Tile>();
				for (int i = 0; i < board.GetLength(0); i ++)
				{
					for (int j = 0; j < board.GetLength(1); j ++)
					{
						// Only cells above 8 carrying the quest flag are recorded, so their flags
						// can be restored on load.
						if (board [i, j] > 8 && squares[i, j].quest)
							tiles.Add (new Tile (i, j));								
					}
				}

				save.advQuestTiles = new TilesSaver (tiles);
			} 		
		}
			
		Save();
	}

	private void Save ()
	{
		// Copies the live fields into save. The timers are not copied here; only SaveCurrentLevel
		// writes them.
		save.muted = soundControl.mute;
		save.smallHs = highScores [0];
		save.mediumHs = highScores [1];
		save.largeHs = highScores [2];
		save.otherHs = highScores [3];
		save.questHs = highScores [4];
		save.fastHs = highScores [5];
		save.advHl = advHighestLevel;

		save.questLevel = questLevel;
		save.advNoLevel = advNoLevel;
				

		save.levels = levels;
		save.advLevel = advLevel;

		if (!Directory.Exists(Application.persistentDataPath + "/Save")) 
		{
			Directory.CreateDirectory(Application.persistentDataPath + "/Save");
		}
		// BinaryFormatter writes the whole Save object, replacing any previous file.
		BinaryFormatter bf = new BinaryFormatter();
		// The version number is part of the file name, so a different value reads and writes a
		// separate file.
		FileStream file = File.Create(Application.persistentDataPath + "/Save/saveV" + version.ToString() + ".scs");
		bf.Serialize(file, save);
		file.Close();
	}

	private void Load 	()
	{
		BinaryFormatter bf = new BinaryFormatter();

		// Without a save file, the tutorial opens and the defaults from Awake stay in place.
		if (!File.Exists(Application.persistentDataPath + "/Save/saveV" + version.ToString() + ".scs"))
		{
			HowTo();
			return;
		}

		FileStream file = File.Open(Application.persistentDataPath + "/Save/saveV" + version.ToString() + ".scs", FileMode.Open);
		// The loaded object replaces save, and the fields are read back in the same pairing Save
		// uses.
		save = (Save)bf.Deserialize(file);
		soundControl.mute = save.muted;
		highScores [0] = save.smallHs;
		highScores [1] = save.mediumHs;
		highScores [2] = save.largeHs;
		highScores [3] = save.otherHs;		
		highScores [4] = save.questHs;
		highScores [5] = save.fastHs;
		advHighestLevel = save.advHl;
		chrono = save.chrono;
		chronoAdv = save.chronoAdv;

		questLevel = save.questLevel;
		advLevel = save.advLevel;


		levels = save.levels;

		advNoLevel = save.advNoLevel;
		
		file.Close();
	}

	#endregion save

	#region languages

	private void SetLanguage ()
	{
		// With a French system language every language changer is set to 1. Otherwise they are
		// left as they are.
		if (Application.systemLanguage == SystemLanguage.French)
		{		
			foreach (LanguageChange lan in langChangers)
			{
				lan.SetLanguage (1);
			}
		}
	}

	#endregion languages

	private void TutoCell ()
	{
		// Opens the help panel for the selected special: void, dark, bright or star (sticky).
		if (selectedSquare != null)
		{
			switch (selectedSquare.figure)
			{
				case 3:
					tutoVoidCell.Show();					
				break;
				case 5:
					tutoDarkCell.Show();
				break;
				case 6:
					tutoBrightCell.Show();
				break;
				case 9:
					tutoStarCell.Show();
				break;
			}
		}
	}

	private void EndTutoCell ()
	{
		// Blocks GoTo for 0.2 s so the tap that closed the panel is not read as a move.
		endNoGoTo = Time.time + 0.2f;
	}

    /// <summary>
    /// Save slots and high-score indexes come from explicit branches per mode, not from these
    /// members' numeric values.
    /// </summary>
    public enum BoardType
    {
		small,
		medium,
		large,
		other,
		quest,
		fast,
		adventure
	}
}

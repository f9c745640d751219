/*
 * Drives one cell of the board. It shows the figure the cell holds, tints its background and
 * border, scales on hover and selection, and turns mouse or touch input into selection and move
 * requests sent to Game.control. Setting figure is the main entry point: it swaps the sprite and
 * decoration, clears selection and hover, marks the wall state and recolors the cell. Update eases
 * the border color and scale toward targets set by the hovered and selected properties. Spawner
 * cells ask Game.control to spawn every fifteen seconds, while wall and quest cells skip both
 * spawning and input.
 */
using UnityEngine;
using System.Collections.Generic;

public class Square : MonoBehaviour {

	private int currentFigure;

	public float hoverWhiter = 0.5f;
	public float selectedDarker = 0.5f;

	public SpriteRenderer fond;
	public SpriteRenderer bord;
	public SpriteRenderer fig;
	public SpriteRenderer deco;

	private Tile coordinates;

	public Collider coll;

	private bool isActive;

	private bool isHovered;
	private bool isSelected;

	private Color hoveredColor;
	private Color selectedColor;
	private Color normalColor;
	private Color targetColor;

	private Vector3 targetScale = Vector3.one;

	public float scalingSpeed = 5f;
	public float hoverScale = 1.1f;

	public GameObject movingSquarePref;

	private bool skipScale;

	public GameObject decoEmpty;
	public GameObject decoFilled;

	private float limitNoPathFx;

	private bool isWall;

	private bool isQuest;
	private bool isSpawner;
	
	public Color questColor;
	public Color questColorDeco;
	public Color normalDecoColor;
	public Color spawnerColor;

	void Awake() {
		// The starting target equals the border color set in the scene, so the border does not
		// animate at start.
		normalColor = bord.color;
		targetColor = normalColor;
	}


	public Tile tile {get {return coordinates;} set {coordinates = value;}}

	public bool skipScaling {
		set {skipScale = value;}
	}

	/// <summary>
	/// Infinity means no spawn is scheduled; the spawner setter moves it to now plus spawnTime.
	/// </summary>
	private float nextSpawn = Mathf.Infinity;
	private float spawnTime = 15f;

	public bool spawner {

		get {return isSpawner;}

		set {
			isSpawner = value;
			if (isSpawner) {
				fond.color = spawnerColor;
				// A later figure assignment replaces this tint, because SetColor recomputes all
				// three colors from the figure.
				hoveredColor = MyTools.StepCurve (fond.color, Color.white, hoverWhiter);
				selectedColor = MyTools.StepCurve(fond.color, Color.white, hoverWhiter * 1.5f);
				nextSpawn = Time.time + spawnTime;
			}
			else {
				nextSpawn = Mathf.Infinity;
			}
		}
	}

	public bool quest {

		get {return isQuest;}

		set {
			isQuest = value;		
			if (isQuest) {
				deco.color = questColorDeco;
				fond.color = questColor;
			}
			else {
				deco.color = normalDecoColor;
			}
		}
	}

	public void GameEnded () {
		if (!isQuest && !isWall) {
			// The channel sum times 0.37 gives a gray; for example r=1, g=0.5, b=0 gives
			// 1.5*0.37=0.555.
			float gray = (fond.color.r + fond.color.g + fond.color.b)*0.37f ;
			Color newCol = new Color (gray, gray, gray, 1f);
			fond.color = newCol;
		}
	}

	public int figure {

		set { 
				
			currentFigure = value;

			if (value == 0) {
				fig.enabled = false;
				decoFilled.SetActive(false);
				decoEmpty.SetActive(true);
				// The flag is cleared without the setter, so nextSpawn keeps its time, but Update
				// checks isSpawner first, so no spawn follows.
				if (isSpawner) {
					isSpawner = false;
				}
			}
			else {
				decoFilled.SetActive(true);
				decoEmpty.SetActive(false);
				fig.enabled = true;
				fig.sprite = Game.control.GetFigureSprite(currentFigure);
				// A newly shown figure pops in from scale zero and Update grows it back;
				// skipScaling suppresses this once and then resets itself.
				if (!skipScale) { 
					transform.localScale = Vector3.zero; 
				} 
				else {
					skipScale = false;
				}
			}

			if (isSelected) { 
				selected = false;
			}
			if (isHovered) { 
				hovered = false;
			}

			// Figure value 7 marks a wall, which Update then treats as inert.
			isWall = currentFigure == 7;

			SetColor ();
		}

		get {return currentFigure;}
	}

	private void SetColor () {
		fond.color = Game.control.GetHexColor (currentFigure);
		hoveredColor = MyTools.StepCurve (fond.color, Color.white, hoverWhiter);
		selectedColor = MyTools.StepCurve(fond.color, Color.white, hoverWhiter * 1.5f);
	}

	void Update () {

		// BORDER COLOR AND SCALE
		if (bord.color != targetColor) {
			// Border easing uses unscaled time so it keeps running while the time scale is 0,
			// whereas scaling below uses scaled time.
			bord.color = MyTools.Step (bord.color, targetColor, Time.unscaledDeltaTime * 6f); 
		}

		if (transform.localScale != targetScale) {
			transform.localScale = MyTools.StepCurve (transform.localScale, targetScale, Time.deltaTime * scalingSpeed);
		}

		if (isWall || isQuest) {
			return;
		}

		// SPAWNER
		if (isSpawner && nextSpawn < Time.time) {
			// The next spawn is timed from now, so a late frame delays later spawns rather than
			// making them catch up.
			nextSpawn = Time.time + spawnTime;
			Game.control.SpawnNow (tile);
		}

		// START DETECT MOUSE FOR AN ACTION

		if (MyTools.DetectMouseRestricted (coll)) {
			// Filled cells always highlight under the pointer, but empty ones only while select
			// mode is on.
			if (!isHovered && !isSelected) {
				if (currentFigure != 0) {
					hovered = true;
				} 
				else if (Game.control.selectMode) {
					hovered = true;
				}
			}

			if (!isSelected && Game.control.input.clickDown && currentFigure != 0) {
				Game.control.Selection (this);
				selected = true;
			}

			// A release over any cell in select mode asks Game.control to move to this tile.
			if (!isSelected && Game.control.input.clickUp && Game.control.selectMode) {
				Game.control.GoTo (tile);
				hovered = false;
			}
		}
		else if (isHovered) {
			hovered = false;
		}

		// about Windows Phone
		if (Input.touchSupported && isHovered && Input.touchCount == 0){
			hovered = false;
		}
	}

	private bool active {

		get {return isActive;}

		set {
			isActive = value;

			targetColor = normalColor;
		}
	}

	private bool hovered {

		get {return isHovered;}

		set {
			isHovered = value;

			if (isHovered) {
				targetColor = hoveredColor;
				targetScale = Vector3.one * hoverScale;
			}
			else {
				// Leaving hover falls back to the selected tint if the cell is selected, otherwise
				// to the normal tint.
				if (isSelected) {
					targetColor = selectedColor;
				}
				else {
					targetColor = normalColor;
				}		
				targetScale = Vector3.one;
			}
		}
	}

	private bool selected {
		get {return isSelected;}
		set {
			isSelected = value;
			// Clearing hover here picks the selected or normal tint from the new isSelected and
			// resets scale, and a selected cell is then enlarged again.
			hovered = false;
				
			if (isSelected) {
				targetScale = Vector3.one * hoverScale;
			}
		}
	}

	public void Deselect () {
		selected = false;
	}

	public void Highlight () {
		fond.color = Color.yellow;
	}

	public void ShowCoordinates () {
	}

	public void MovePath (List<Vector3> path, bool sendEndMessage) {
		GameObject movingS = Instantiate (movingSquarePref, transform.position, Quaternion.identity);
		// The moving copy gets the figure sprite, the background color, a darker variant of it and
		// the sendEndMessage flag.
		movingS.GetComponent <MovingSquare>().Set (fig.sprite, fond.color, MyTools.StepCurve (fond.color, Color.black, selectedDarker), path, sendEndMessage);
	}

	public void NoPath () {
		// Limited to once per half second: a failed path shrinks the cell to 0.95 and Update eases
		// it back.
		if (limitNoPathFx < Time.time) {
			limitNoPathFx = Time.time + 0.5f;
			transform.localScale = Vector3.one * 0.95f;
		}
	}
}

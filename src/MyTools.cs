/*
 * Stateless helpers for gameplay scripts: functions that move an int, float, Vector3 or Color
 * toward a target, either by a fixed amount or by a fraction of the remaining gap, weighted and
 * biased random pickers, mouse and touch hit tests, small array, color and string utilities, and
 * switches of Standard-shader materials between fade and opaque blending. With a positive step,
 * each stepping function ends by returning the target itself, so callers such as NextUnlock can
 * stop on an exact equality test.
 */
using UnityEngine;

/*
Ensemble d'outils pouvant servir à tout type de jeu
*/

public static class MyTools
{
	/// <summary>
	/// Moves value toward target by the absolute step without passing it, and a step that would
	/// cross returns target itself. Example: Step(10, 3, 4) gives 6, then 3, since 6 - 4 = 2 would
	/// cross. A zero step returns value unchanged.
	/// </summary>
	public static int Step(int value, int target, int step)
	{
		if(value == target || step == 0){
			return value;
		}
		step = Mathf.Abs(step);
		if(value > target){
			if(value - step > target){
				return value - step;
			}
			return target;
		}
		else{
			if(value + step < target){
				return value + step;
			}
			return target;
		}
	}

	public static float Step(float value, float target, float step)
	{
		if(value == target || step == 0){
			return value;
		}
		step = Mathf.Abs(step);
		if(value > target){
			if(value - step > target){
				return value - step;
			}
			return target;
		}
		else{
			if(value + step < target){
				return value + step;
			}
			return target;
		}
	}

	public static Vector3 Step(Vector3 value, Vector3 target, float step)
	{
		Vector3 verif = value + (target-value).normalized*step;
		// A candidate past the target sees the direction back to the target flip by about 180
		// degrees, so anything over 1 degree counts as overshoot. Example: from the origin toward
		// (1,0,0) with step 2, the candidate (2,0,0) points back at 180 degrees, so (1,0,0) is
		// returned.
		if(Vector3.Angle(target - verif, target - value) > 1){
			return target;
		}
		else{
			return verif;
		}
	}

	/// <summary>
	/// Moves the fraction step of the remaining gap, giving an ease-out curve, and snaps once that
	/// move is shorter than stopStep. Example: from 0 toward 10 with step 0.5 it goes 5, 7.5, 8.75.
	/// Step is not clamped here.
	/// </summary>
	public static Vector3 StepCurve(Vector3 value, Vector3 target, float step, float stopStep)
	{
		Vector3 temp = value + (target - value)*step;
		if(Vector3.SqrMagnitude(temp-value) < stopStep*stopStep){
			return target;
		}
		return temp;
	}

	public static Vector3 StepCurve(Vector3 value, Vector3 target, float step)
	{
		// The stop distance is 1% of step, so smaller per-frame fractions stop closer to the
		// target.
		return StepCurve(value, target, step, step*0.01f);
	}

	public static Color Step(Color value, Color target, float step)
	{
		// Each channel, alpha included, moves by the same fixed step, so channels with smaller
		// gaps arrive first.
		return new Color(Step(value.r, target.r, step), Step(value.g, target.g, step), Step(value.b, target.b, step), Step(value.a, target.a, step));
	}

	/// <summary>
	/// Unlike the Vector3 version, the snap test compares the remaining gap, not the move, with
	/// stopStep, and step is clamped to 0..1 so it cannot overshoot. Example: 0 toward 1 with step
	/// 0.5 gives 0.5, and from 0.995 the gap is within 0.01, so 1 is returned.
	/// </summary>
	public static float StepCurve(float value, float target, float step, float stopStep)
	{
		if(value == target || step == 0){
			return value;
		}
		stopStep = Mathf.Abs(stopStep);
		step = Mathf.Clamp01(step);
		
		if(value > target){
			if(value - stopStep > target){
				return value - (value - target)*step;
			}
			return target;
		}
		else{
			if(value + stopStep < target){
				return value + (target - value)*step;
			}
			return target;
		}
	}

	public static float StepCurve(float value, float target, float step)
	{
		if(value == target || step == 0){
			return value;
		}
		return StepCurve(value, target, step, step*0.01f);
	}

	public static Color StepCurve(Color value, Color target, float step)
	{
		return new Color(StepCurve(value.r, target.r, step, 0.01f), StepCurve(value.g, target.g, step, 0.01f), StepCurve(value.b, target.b, step, 0.01f), StepCurve(value.a, target.a, step, 0.01f));
	}

	/// <summary>
	/// An empty array gives 0/0, which is NaN for floats, and a null array throws when iterated.
	/// </summary>
	public static float Moyenne(float[] ratings)
	{
		float average = 0.0f;
		
		foreach(float rate in ratings){
			average += rate;
		}
		average /= ratings.Length;
		
		return average;
	}

	public static bool EstPair(int entier)
	{
		// Integer division truncates toward zero, so this expression is the remainder: 7 - 3*2 = 1
		// gives false, and -4 - (-2)*2 = 0 gives true.
		if(entier - (entier/2)*2 == 0){
			return true;
		}
		else{
			return false;
		}
	}

	public static bool EstImpair(int entier)
	{
		// For negative odd numbers this remainder is -1, so any remainder but 0 means odd.
		if(entier - (entier/2)*2 != 0){
			return true;
		}
		else{
			return false;
		}
	}

	/// <summary>
	/// Rolls nombreJets integers in [min, max] and keeps the lowest when returnMin is true, else
	/// the highest, biasing results toward that end. Example: two rolls of 1..6 keeping the lowest
	/// give 1 with probability 11/36. With min equal to max or at most one roll, the chosen bound
	/// is returned without rolling.
	/// </summary>
	public static int PowerRandom(int min, int max, int nombreJets, bool returnMin)
	{
		if(min == max || nombreJets <= 1){
			if(returnMin){
				return min;
			}
			return max;
		}

		int[] stats = new int[nombreJets];

		for(int j = 0; j < stats.Length; j++){
			// The int Random.Range excludes its upper bound, hence max + 1.
			stats[j] = Random.Range(min, max+1);
		}

		if(returnMin){
			return Mathf.Min(stats);
		}
		return Mathf.Max(stats);
	}

	public static int PowerRandom(int min, int max, int nombreJets)
	{
		return PowerRandom(min, max, nombreJets, true);
	}

    /// <summary>
    /// True if the ray from the main camera through the mouse hits any collider on this layer. The
    /// shift builds a one-layer mask, so layer 8 gives 256.
    /// </summary>
    public static bool MouseOnLayer(int layer)
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        var mask = 1 << layer;

        return Physics.Raycast(ray, Mathf.Infinity, mask);
    }
	
	/// <summary>
	/// Compares the mouse, as fractions of the screen, with the anchors only. Offsets and pivot are
	/// ignored. Example: on 1920x1080 the mouse at (960, 270) is (0.5, 0.25), which lies inside
	/// anchors (0.4, 0.2) to (0.6, 0.3).
	/// </summary>
	public static bool DetectMouse(RectTransform rectTransform)
	{
		Vector3 posSouris = Input.mousePosition;
		Vector2 pourcentagePosition = new Vector2(posSouris.x / Screen.width, posSouris.y / Screen.height);
		if(pourcentagePosition.x >= rectTransform.anchorMin.x){
			if(pourcentagePosition.x <= rectTransform.anchorMax.x){
				if(pourcentagePosition.y >= rectTransform.anchorMin.y){
					if(pourcentagePosition.y <= rectTransform.anchorMax.y){
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Treats the array as nested rects, outermost first, with each later element's anchors taken
	/// as fractions of the region built so far. Example: outer x anchors 0.5..1 and inner 0..0.5
	/// give dif 0.5, so the region becomes 0.5..0.75. At least one element is required.
	/// </summary>
	public static bool DetectMouse(RectTransform[] rectTransforms)
	{
		if(rectTransforms.Length == 1){
			return DetectMouse(rectTransforms[0]);
		}

		Vector3 posSouris = Input.mousePosition;
		Vector2 pourcentagePosition = new Vector2(posSouris.x / Screen.width, posSouris.y / Screen.height);

		Vector2 anchorMin = rectTransforms[0].anchorMin;
		Vector2 anchorMax = rectTransforms[0].anchorMax;

		for(int j = 1; j < rectTransforms.Length; j++){
			float dif = anchorMax.x - anchorMin.x;
			float temp = anchorMin.x;
			anchorMin.x = temp + dif * rectTransforms[j].anchorMin.x;
			anchorMax.x = temp + dif * rectTransforms[j].anchorMax.x;

			dif = anchorMax.y - anchorMin.y;
			temp = anchorMin.y;
			anchorMin.y = temp + dif * rectTransforms[j].anchorMin.y;
			anchorMax.y = temp + dif * rectTransforms[j].anchorMax.y;
		}

		if(pourcentagePosition.x >= anchorMin.x && pourcentagePosition.x <= anchorMax.x && pourcentagePosition.y >= anchorMin.y && pourcentagePosition.y <= anchorMax.y){
			return true;
		}
		return false;
	}

    public static bool DetectMouse(Collider coll)
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if(coll.Raycast(ray, out hit, Mathf.Infinity)){
            return true;
        }
        return false;
    }

    public static bool DetectMouseRestricted(Collider coll)
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // Only colliders on coll's layer are considered, and the nearest of them must be coll
        // itself, so an object on the same layer in front blocks detection while other layers
        // never do.
        var mask = 1 << coll.gameObject.layer;
        if(Physics.Raycast(ray, out hit, Mathf.Infinity, mask)){
        	if(hit.collider == coll){
            	return true;
            }
        }
        return false;
    }

    public static bool DetectTouchRestricted(Collider coll)
    {
    	// Only the first touch is used, and the result is false when touch is unsupported or no
    	// finger is down.
    	if(Input.touchSupported && Input.touchCount > 0){
	    	Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
	        RaycastHit hit;
	        var mask = 1 << coll.gameObject.layer;
	        if(Physics.Raycast(ray, out hit, Mathf.Infinity, mask)){
	        	if(hit.collider == coll){
	            	return true;
	            }
	        }
	    }
        return false;
    }

	/// <summary>
	/// Each horizontal coordinate gets a magnitude between min and max, and its sign flips on a 50%
	/// chance, since the int Random.Range(1, 3) yields 1 or 2. y stays 0.
	/// </summary>
	public static Vector3 RandomPoint(float min, float max)
	{
		Vector3 vecteur = new Vector3(Random.Range(min, max), 0, Random.Range(min, max));
		if(Random.Range(1, 3) == 1){
			vecteur.x *= -1;
		}
		if(Random.Range(1, 3) == 1){
			vecteur.z *= -1;
		}
		return vecteur;
	}
	
	public static Vector3 RandomPointInSphere(float min, float max)
	{
		Vector3 vecteur = new Vector3(Random.Range(min, max), Random.Range(min, max), Random.Range(min, max));
		if(Random.Range(1, 3) == 1){
			vecteur.x *= -1;
		}
		if(Random.Range(1, 3) == 1){
			vecteur.y *= -1;
		}
		if(Random.Range(1, 3) == 1){
			vecteur.z *= -1;
		}
		return vecteur;
	}
	
	public static Vector3 VectorY90(Vector3 vector)
	{
		// (x, y, z) becomes (-z, 0, x), a 90 degree turn about Y that drops y, so right (1,0,0)
		// becomes forward (0,0,1).
		return new Vector3(vector.z * -1, 0, vector.x);
	}
	
	public static Vector3 RandomYDirection()
	{
		// Splits a unit weight between the forward and right axes, so |x| + |z| = 1 and the length
		// ranges from about 0.71 at an even split to 1 on an axis. The result is not normalized.
		float valeur = Random.Range(0f, 1f);
		bool negatifX = false;
		bool negatifZ = false;
		if(Random.Range(1, 3) == 1){
			negatifX = true;
		}
		if(Random.Range(1, 3) == 1){
			negatifZ = true;
		}
		
		Vector3 vecteurZ = Vector3.forward * valeur; 
		Vector3 vecteurX = Vector3.right * (1-valeur); 
		
		if(negatifX){
			vecteurZ *= -1;
		}
		if(negatifZ){
			vecteurX *= -1;
		}
		
		return vecteurZ + vecteurX;
	}

	public static Quaternion RandomYRotation()
	{
		return Quaternion.Euler(0f, Random.Range(0f, 360f), 0f);
	}

	public static Quaternion RandomYRotation(int directions)
	{
		// Picks one of directions evenly spaced yaw angles; with 4 it is 0, 90, 180 or 270
		// degrees.
		return Quaternion.Euler(0f, Random.Range(0, directions) * (360f/directions), 0f);
	}

	public static Vector3 RandomRotationVector()
	{
		int effet = Random.Range(0, 4);

		switch(effet){
			case 0 : 
				return Vector3.forward;
			case 1 : 
				return Vector3.right;
			case 2 : 
				return Vector3.back;
			case 3: 
				return Vector3.left;
			default: 
				return Vector3.forward;
		}
	}

	/// <summary>
	/// Weighted random index, where each weight occupies an interval starting at the running total.
	/// Example: weights {1, 3, 2} give starts {0, 1, 4} and total 6. A draw of 2.5 first falls
	/// below 4 at j = 2, so the result is 1, and a draw of 5 passes every start and yields 2. Null
	/// or empty input returns 0.
	/// </summary>
	public static int PickIndexFromArray(float[] array)
	{
		if(array == null || array.Length == 0){
			return 0;
		}

		float[] tableauIntervalles = new float[array.Length];
		float total = 0;
		for(int j = 0; j < array.Length; j++){
			tableauIntervalles[j] = total;
			total += array[j];
		}
		float resultat = Random.Range(0, total);
		for(int j = 1; j < tableauIntervalles.Length; j++){
			if(resultat < tableauIntervalles[j]){
				return j-1;
			}
		}
		return array.Length-1;
	}

	/// <summary>
	/// Driven by the given System.Random, so equal seeds reproduce the same picks. Next excludes
	/// total, so draws lie in 0..total-1.
	/// </summary>
	public static int PickIndexFromArray(int[] array, System.Random seed)
	{
		if(array == null || array.Length == 0){
			return 0;
		}

		int[] tableauIntervalles = new int[array.Length];
		int total = 0;
		for(int j = 0; j < array.Length; j++){
			tableauIntervalles[j] = total;
			total += array[j];
		}
		int resultat = seed.Next(0, total);
		for(int j = 1; j < tableauIntervalles.Length; j++){
			if(resultat < tableauIntervalles[j]){
				return j-1;
			}
		}
		return array.Length-1;
	}

	/// <summary>
	/// The roll is 1..100, so score 30 succeeds 30% of the time, 0 or less never, and 100 or more
	/// always.
	/// </summary>
	public static bool RollDice(int score)
	{
		int jet = Random.Range(1,101);
		if(jet <= score){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns a new array one element longer with the value appended and leaves the input as it
	/// was, so callers must keep the returned array.
	/// </summary>
	public static int[] AddToArray(int entier, int[] array)
	{
		int[] temp = new int[array.Length + 1];
		if(array.Length > 0){
			for(int j = 0; j < array.Length; j++){
				temp[j] = array[j];
			}
		}
		temp[array.Length] = entier;
		return temp;
	}

	public static float[] AddToArray(float nombre, float[] array)
	{
		float[] temp = new float[array.Length + 1];
		if(array.Length > 0){
			for(int j = 0; j < array.Length; j++){
				temp[j] = array[j];
			}
		}
		temp[array.Length] = nombre;
		return temp;
	}

	public static GameObject[] AddToArray(GameObject objet, GameObject[] array)
	{
		GameObject[] temp = new GameObject[array.Length + 1];
		if(array.Length > 0){
			for(int j = 0; j < array.Length; j++){
				temp[j] = array[j];
			}
		}
		temp[array.Length] = objet;
		return temp;
	}

	public static Color Invisible(Color fromColor)
	{
		return new Color(fromColor.r, fromColor.g, fromColor.b, 0.0f);
	}

	public static Color Desaturate(Color fromColor)
	{
		float gray = (fromColor.r+fromColor.g+fromColor.b)/3f;
		return new Color(gray, gray, gray, fromColor.a);
	}
	
	public static string FloatString(float nombre)
	{
		// Rounds to one decimal: 3.14159 becomes 31 tenths, then 3.1. ToString follows the current
		// culture, so the separator may be a comma.
		float temp = Mathf.RoundToInt(nombre * 10)/10f;
		return temp.ToString();
	}

	/// <summary>
	/// Switches a Standard-shader material to fade blending at runtime: source alpha over one minus
	/// source alpha, no depth writes, and the transparent queue 3000. Setting _Mode alone does not
	/// change rendering, so the blend states and keywords are set with it.
	/// </summary>
	public static void ShaderFade(Material material)
	{
		material.SetFloat("_Mode", 2);
		material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
		material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
		material.SetInt("_ZWrite", 0);
		material.DisableKeyword("_ALPHATEST_ON");
		material.EnableKeyword("_ALPHABLEND_ON");
		material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
		material.renderQueue = 3000;
	}

	public static void ShaderOpaque(Material material)
	{	
		material.SetFloat("_Mode", 0);
		material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
		material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
		material.SetInt("_ZWrite", 1);
		material.DisableKeyword("_ALPHATEST_ON");
		material.DisableKeyword("_ALPHABLEND_ON");
		material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
		// A value of -1 makes the material use its shader's own render queue again.
		material.renderQueue = -1;
	}
	
	/// <summary>
	/// Builds 3 to 12 characters from a generator seeded with the current time's hash. Each draw of
	/// 1..27 maps 1..26 to a..z and 27 to a space.
	/// </summary>
	public static string GetSeed()
	{
		System.Random seed = new System.Random(System.DateTime.Now.GetHashCode());
		int longueur = seed.Next(3,13);
		string mot = string.Empty;
		for(int j = 0; j < longueur; j++){
			string lettre = string.Empty;
			switch(seed.Next(1,28)){
				case 1:
					lettre = "a";
					break;
				case 2:
					lettre = "b";
					break;
				case 3:
					lettre = "c";
					break;
				case 4:
					lettre = "d";
					break;
				case 5:
					lettre = "e";
					break;
				case 6:
					lettre = "f";
					break;
				case 7:
					lettre = "g";
					break;
				case 8:
					lettre = "h";
					break;
				case 9:
					lettre = "i";
					break;
				case 10:
					lettre = "j";
					break;
				case 11:
					lettre = "k";
					break;
				case 12:
					lettre = "l";
					break;
				case 13:
					lettre = "m";
					break;
				case 14:
					lettre = "n";
					break;
				case 15:
					lettre = "o";
					break;
				case 16:
					lettre = "p";
					break;
				case 17:
					lettre = "q";
					break;
				case 18:
					lettre = "r";
					break;
				case 19:
					lettre = "s";
					break;
				case 20:
					lettre = "t";
					break;
				case 21:
					lettre = "u";
					break;
				case 22:
					lettre = "v";
					break;
				case 23:
					lettre = "w";
					break;
				case 24:
					lettre = "x";
					break;
				case 25:
					lettre = "y";
					break;
				case 26:
					lettre = "z";
					break;
				default:
					lettre = " ";
					break;
			}
			mot += lettre;
		}
		
		return mot;
	}
}

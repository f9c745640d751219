/*
 * Builds the game's two scenes in code, in place of scene files. Register maps index 0 to the
 * sign-in prompt and index 1 to the game. Each builder creates GameObjects, adds the scripts and
 * fills their fields, and every tappable object gets a Collider box sized by the helpers.
 * BuildGame splits its work over BuildPrefabs, BuildMenu, BuildPlayUi and BuildPopups, which all
 * write into one Game component. BuildPopups reads the title that BuildMenu stored there, so that
 * order must hold. Templates for later copies sit under an inactive Prefabs object, and popups
 * start inactive on the UI layer, nearer the camera than the rest of the UI.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part of loading a scene: creates the objects that the scripts' fields name and
/// wires those fields. Sprites are blank placeholders named after what they stand for.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// 5 is the index of Unity's built-in UI layer; buttons, popups and their children are put on
    /// it.
    /// </summary>
    const int UiLayer = 5;
    const int BoardLayer = 8;

    public static void Register()
    {
        // Index 0 is the sign-in prompt that Program loads first; index 1 is the game.
        Host.RegisterScene(0, BuildStart);
        Host.RegisterScene(1, BuildGame);
        // The buttons read a tap before the scripts that close a popup on any tap (CloseOnTap, the
        // level card in Game), so that the popup's panel still stands in front of them.
        foreach (var button in new[] { typeof(BoutonSimple), typeof(BoutonB), typeof(ToggleSound) })
            Host.SetExecutionOrder(button, -100);
    }

    // ---------- helpers ----------

    static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        // The layer is copied from the parent only here, at creation, so a caller that changes an
        // object's layer must do it before creating its children, as Button, Popup and LevelButton
        // do; children made earlier keep the old layer.
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, z);
        if (parent != null) go.layer = parent.gameObject.layer;
        return go;
    }

    static SpriteRenderer Sprite(string sprite, Transform parent, float x = 0, float y = 0, string name = null)
    {
        // A null sprite name leaves the renderer empty, and callers that pass null also pass a
        // name such as "bord" or "fig"; without one the object's name would be null too.
        var renderer = Obj(name ?? sprite, parent, x, y).AddComponent<SpriteRenderer>();
        renderer.sprite = sprite == null ? null : new Sprite(sprite);
        return renderer;
    }

    static Image Picture(string sprite, Transform parent, float x = 0, float y = 0)
    {
        var image = Obj(sprite, parent, x, y).AddComponent<Image>();
        image.sprite = new Sprite(sprite);
        return image;
    }

    static Text Label(string name, Transform parent, float x = 0, float y = 0)
    {
        return Obj(name, parent, x, y).AddComponent<Text>();
    }

    static Collider Box(GameObject go, float width, float height)
    {
        // Depth 0.1 gives the flat box some thickness; only width and height differ between
        // callers, from 0.6 by 0.6 for small buttons to 20 by 20 for popup panels.
        var box = go.AddComponent<Collider>();
        box.size = new Vector3(width, height, 0.1f);
        return box;
    }

    static GameObject Button(string name, string message, Transform parent, float x, float y)
    {
        var go = Obj(name, parent, x, y);
        // The layer is set before the sprite child is created, so the child inherits the UI layer
        // through Obj.
        go.layer = UiLayer;
        var button = go.AddComponent<BoutonSimple>();
        button.message = message;
        // With 128 pixels to the unit (see Camera), a 0.6 by 0.6 box is about 77 pixels square.
        button.coll = Box(go, 0.6f, 0.6f);
        Sprite(name, go.transform);
        return go;
    }

    static GameObject Popup(string name, Transform parent, float y = 0)
    {
        // z -2 puts the popup nearer the camera at z -10 than the UI at z 0. It starts inactive
        // until a script shows it, and its layer is set before any child exists.
        var go = Obj(name, parent, 0, y, -2);
        go.layer = UiLayer;
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// A popup's panel: behind the popup's buttons and wider than the screen, so that a tap on the
    /// popup reaches nothing beneath it on the UI layer.
    /// </summary>
    static GameObject Panel(string name, GameObject popup, float y = 0)
    {
        // Local z 0.5 puts the panel behind the popup's own buttons at local z 0, yet at world z
        // -1.5 it is still nearer the camera than the UI beneath. The camera shows 10 units of
        // height and, on a 720 by 1280 screen, 5.625 of width, so a 20 by 20 box covers the whole
        // view.
        var panel = Obj(name, popup.transform, 0, y, 0.5f);
        Box(panel, 20f, 20f);
        return panel;
    }

    static CloseOnTap Closer(string name, Transform parent, string message = null)
    {
        var go = Popup(name, parent);
        Sprite(name, Panel(name, go).transform);
        var closer = go.AddComponent<CloseOnTap>();
        // sendMessage is true only when a message is given: credits-page passes none, and the four
        // tutorial closers pass EndTutoCell.
        closer.sendMessage = message != null;
        closer.message = message;
        return closer;
    }

    static GameObject Sound(string clip, Transform prefabs)
    {
        // It is made under the inactive Prefabs object, so it is a template: its AudioSource and
        // Lifetime neither wake nor run where they stand.
        var go = Obj("sound-" + clip, prefabs);
        go.AddComponent<AudioSource>().clip = new AudioClip(clip);
        go.AddComponent<Lifetime>();
        return go;
    }

    static GameObject[] Sounds(Transform prefabs, params string[] clips)
    {
        return clips.Select(c => Sound(c, prefabs)).ToArray();
    }

    static Sprite[] Sprites(string prefix, params string[] names)
    {
        return names.Select(n => new Sprite(prefix + n)).ToArray();
    }

    static UiInfo Info(string name, Transform parent, float x, float y)
    {
        // The UiInfo and its Text share one object.
        var info = Obj(name, parent, x, y).AddComponent<UiInfo>();
        info.textT = info.gameObject.AddComponent<Text>();
        return info;
    }

    static UiMover Mover(string name, Transform parent)
    {
        // Each mover is an inactive popup 2.8 units below the centre with a single sprite.
        var go = Popup(name, parent, -2.8f);
        Sprite(name, go.transform);
        return go.AddComponent<UiMover>();
    }

    static GameObject Camera()
    {
        var go = new GameObject("Camera");
        // orthographicSize 5 is half the visible height, so 10 units span 1280 pixels and one unit
        // is 128 pixels. A tap at pixel (360, 640) lands on world (0, 0), and y 4.25 is pixel
        // 1184.
        go.transform.position = new Vector3(0, 0, -10);
        go.AddComponent<Camera>().orthographicSize = 5f;
        return go;
    }

    // ---------- scene 0, the start ----------

    static void BuildStart()
    {
        Camera();
        var prefabs = new GameObject("Prefabs");
        // Inactive, so the templates built under it stay dormant.
        prefabs.SetActive(false);

        var social = new GameObject("Social").AddComponent<PlaySocial>();
        // Only the start scene's PlaySocial sets isStart; BuildGame leaves it at its default.
        social.isStart = true;
        social.yesSoundPref = Sound("yes", prefabs.transform);

        var ask = Obj("AskConnect", null);
        ask.layer = UiLayer;
        Sprite("sign-in-question", ask.transform, 0, 1.5f);
        // The prompt object is handed to PlaySocial, and both answer buttons target PlaySocial's
        // object rather than their own.
        social.askForConnectObj = ask;
        foreach (var (name, message, x) in new[] { ("Yes", "GoConnect", -1f), ("No", "NoConnect", 1f) })
        {
            var go = Obj(name, ask.transform, x, 0);
            var button = go.AddComponent<BoutonConnect>();
            button.message = message;
            button.target = social.gameObject;
            button.coll = Box(go, 1.4f, 0.8f);
            // Sprite names are lower-cased, giving "yes" and "no".
            Sprite(name.ToLowerInvariant(), go.transform);
        }
    }

    // ---------- scene 1, the game ----------

    static void BuildGame()
    {
        var cam = Camera().GetComponent<Camera>();
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var p = prefabs.transform;

        var gameObj = new GameObject("Game");
        var game = gameObj.AddComponent<Game>();
        game.input = gameObj.AddComponent<MyInput>();
        game.cam = cam;
        // The 0.87 here is the same x offset at which the sound-toggle (0.87) and cell-tutorial
        // (-0.87) buttons are placed.
        game.physicSizeX = 0.87f;
        game.physicSizey = 0.5f;
        game.moveSounds = true;
        game.unlockAll = false;
        game.testAdvMode = false;
        // Six slots, as many as the board buttons that BuildPrefabs numbers 0 to 5.
        game.highScores = new int[6];
        // Seventeen colors, as many as the sprites below. Red rises by 0.045 and green falls by
        // 0.04 per step, while blue cycles over four values. For example, i = 5 gives (0.425, 0.7,
        // 0.45) and i = 16 gives (0.92, 0.26, 0.3).
        game.colors = Enumerable.Range(0, 17).Select(i => new Color(0.2f + i * 0.045f, 0.9f - i * 0.04f, 0.3f + (i % 4) * 0.15f)).ToArray();
        // Twelve number sprites from 1 to 2048, then five special cells, for 17 in all.
        game.sprites = Sprites("", "1", "2", "4", "8", "16", "32", "64", "128", "256", "512", "1024", "2048", "void", "dark", "bright", "wall", "star");

        var sound = new GameObject("Sound").AddComponent<SoundController>();
        // Each clip becomes its own template object under Prefabs.
        sound.merges = Sounds(p, "merge-1", "merge-2");
        sound.xyloNotes = Sounds(p, "xylo-1", "xylo-2", "xylo-3");
        sound.clariNotes = Sounds(p, "clari-1", "clari-2");
        sound.fluteNotes = Sounds(p, "flute-1", "flute-2");
        sound.special = Sounds(p, "game-over", "nope", "win", "multiply", "void", "star", "wall");
        game.soundControl = sound;

        var ui = new GameObject("UI").transform;
        // This scene makes its own PlaySocial and yes-sound template, because loading a scene
        // destroys the start scene's objects; connImg starts hidden.
        var playSocial = new GameObject("PlaySocial").AddComponent<PlaySocial>();
        playSocial.connImg = Picture("connected", ui, 0.4f, 4.0f);
        playSocial.connImg.enabled = false;
        playSocial.yesSoundPref = Sound("yes", p);
        game.playSocial = playSocial;

        // Order matters: BuildPopups reads game.titleObj, which BuildMenu sets, to fill
        // langChangers.
        BuildPrefabs(game, p);
        BuildMenu(game, ui);
        BuildPlayUi(game, ui);
        BuildPopups(game, ui);

        // z -5 puts the black fader nearer the camera than every other UI object, in front of
        // popups at z -2 and their panels at -1.5.
        var fader = Obj("Fader", ui, 0, 0, -5).AddComponent<UiFader>();
        fader.image = fader.gameObject.AddComponent<Image>();
        fader.image.color = Color.black;
        game.uiFader = fader;
    }

    static void BuildPrefabs(Game game, Transform p)
    {
        var squareObj = Obj("Square", p);
        // The layer is set before the square's children are made, so they inherit layer 8 instead
        // of the Prefabs object's layer.
        squareObj.layer = BoardLayer;
        var square = squareObj.AddComponent<Square>();
        square.fond = Sprite("cell", squareObj.transform);
        square.bord = Sprite(null, squareObj.transform, name: "bord");
        square.fig = Sprite(null, squareObj.transform, name: "fig");
        square.deco = Sprite(null, squareObj.transform, name: "deco");
        square.decoEmpty = Obj("decoEmpty", squareObj.transform);
        square.decoFilled = Obj("decoFilled", squareObj.transform);
        square.coll = Box(squareObj, 0.8f, 0.8f);
        square.questColor = new Color(1f, 0.85f, 0.2f);
        square.questColorDeco = new Color(1f, 0.6f, 0f);
        square.normalDecoColor = Color.white;
        square.spawnerColor = new Color(0.6f, 0.2f, 0.8f);

        var pathMaker = Obj("PathMaker", p);
        // The square's moving copy and the new-wall effect share one PathMaker template; only the
        // wall is given a figure sprite.
        square.movingSquarePref = MovingSquare("MovingSquare", null, pathMaker, p);
        game.squarePref = squareObj;
        game.newWallFx = MovingSquare("NewWall", "wall", pathMaker, p);

        game.boardParentPref = Obj("Board", p);
        var fx = Obj("Fx", p);
        fx.AddComponent<ParticleSystem>();
        fx.AddComponent<Lifetime>();
        game.fxPref = fx;
        var loader = Obj("Loader", p);
        loader.AddComponent<LoaderRound>();
        Sprite("loader", loader.transform);
        game.loaderPref = loader;

        var mode = Obj("ModeMenu", p);
        mode.AddComponent<UiMover>();
        // The mode buttons take indexes -2 and -1, apart from the board buttons 0 to 5 built
        // below.
        var adventure = LevelButton("Adventure", -2, mode.transform, 0, 1.2f, null);
        var stars = adventure.AddComponent<UiStars>();
        // Five stars spaced 0.4 apart under the Adventure button, with x from -0.8 to 0.8 and y at
        // -0.45.
        stars.stars = Enumerable.Range(0, 5).Select(i => Sprite("star", adventure.transform, -0.8f + i * 0.4f, -0.45f)).ToArray();
        LevelButton("Free", -1, mode.transform, 0, -0.4f, null);
        game.modePref = mode;

        var free = Obj("FreeMenu", p);
        free.AddComponent<UiMover>();
        var unlock = Obj("NextUnlock", free.transform, 0, -2.1f).AddComponent<NextUnlock>();
        unlock.title = Sprite(null, unlock.transform, 0, 0.3f, "UnlockTitle");
        unlock.message = Sprite(null, unlock.transform, 0, -0.3f, "UnlockMessage");
        // The English and French sets list the same seven names in the same order, so en[i] and
        // fr[i] fill matching fields of NextUnlock below.
        Sprite[] en = Sprites("", "next-unlock", "to-unlock", "unlock-small", "unlock-large", "unlock-other", "unlock-quest", "unlock-fast");
        Sprite[] fr = Sprites("fr-", "next-unlock", "to-unlock", "unlock-small", "unlock-large", "unlock-other", "unlock-quest", "unlock-fast");
        (unlock.titleNext, unlock.titleTo, unlock.first, unlock.second, unlock.third, unlock.fourth, unlock.fifth) = (en[0], en[1], en[2], en[3], en[4], en[5], en[6]);
        (unlock.titleNextFR, unlock.titleToFR, unlock.firstFR, unlock.secondFR, unlock.thirdFR, unlock.fourthFR, unlock.fifthFR) = (fr[0], fr[1], fr[2], fr[3], fr[4], fr[5], fr[6]);
        string[] boards = { "Small", "Medium", "Large", "Other", "Quest", "Fast" };
        // Two columns at x -1.2 and 1.2, with rows 1.4 apart: i = 0 and 1 sit at y 2.4, 2 and 3 at
        // 1.0, and 4 and 5 at -0.4. All six share the one NextUnlock.
        for (int i = 0; i < boards.Length; i++)
            LevelButton(boards[i], i, free.transform, i % 2 == 0 ? -1.2f : 1.2f, 2.4f - (i / 2) * 1.4f, unlock);
        game.boutonsBoardPref = free;
    }

    static GameObject MovingSquare(string name, string figure, GameObject pathMaker, Transform p)
    {
        var go = Obj(name, p);
        var moving = go.AddComponent<MovingSquare>();
        // The sprites sit under one allSprites child, apart from the object that holds
        // MovingSquare and the particle system.
        var all = Obj("allSprites", go.transform);
        moving.allSprites = all;
        moving.bord = Sprite(null, all.transform, name: "bord");
        moving.fond = Sprite("cell", all.transform);
        moving.fig = Sprite(figure, all.transform, name: "fig");
        moving.ps = go.AddComponent<ParticleSystem>();
        moving.pathMakerPref = pathMaker;
        return go;
    }

    static GameObject LevelButton(string name, int index, Transform parent, float x, float y, NextUnlock unlock)
    {
        var go = Obj(name, parent, x, y);
        go.layer = UiLayer;
        var button = go.AddComponent<BoutonB>();
        button.index = index;
        button.coll = Box(go, 2f, 1.2f);
        // The visuals sit under a Scaler child, so scaling it leaves the 2 by 1.2 collider on the
        // button object unchanged.
        var scaler = Obj("Scaler", go.transform);
        button.scaler = scaler.transform;
        button.fond = Sprite(null, scaler.transform, name: "fond");
        button.bord = Sprite(null, scaler.transform, name: "bord");
        button.style = Sprite(name.ToLowerInvariant(), scaler.transform);
        button.locker = Sprite("lock", scaler.transform, -0.7f, 0.3f);
        button.resume = Sprite("resume", scaler.transform, 0.7f, 0.3f);
        button.highScore = Obj("HighScore", scaler.transform, 0, -0.3f).AddComponent<TextMesh>();
        button.unlockInfo = unlock;
        return go;
    }

    static void BuildMenu(Game game, Transform ui)
    {
        var title = Obj("Title", ui, 0, 3.1f);
        var titleImage = title.AddComponent<Image>();
        titleImage.sprite = new Sprite("title");
        var titleLanguage = title.AddComponent<LanguageChange>();
        titleLanguage.images = new[] { titleImage };
        // An empty array rather than null, since the title has only an Image.
        titleLanguage.renderers = new SpriteRenderer[0];
        titleLanguage.language01 = Sprites("fr-", "title");
        game.titleObj = title;

        game.boutonHowToObj = Button("how-to", "HowTo", ui, -2.1f, -3.9f);
        game.boutonCreditsObj = Button("credits", "Credits", ui, 0f, -3.9f);
        game.boutonResetObj = Button("reset", "AskForReset", ui, 2.1f, -3.9f);
        // This button is placed at the same spot, (-2.3, 4.25), as the back button that
        // BuildPlayUi makes.
        game.boutonBackModeObj = Button("back-to-modes", "BackMode", ui, -2.3f, 4.25f);

        // The buttons shown during play lie clear of every cell of every board (a board eight
        // cells high reaches y -3.9 to 4.4): below its odd columns, or above its top row.
        var toggle = Obj("sound-toggle", ui, 0.87f, -3.9f);
        toggle.layer = UiLayer;
        var toggleSound = toggle.AddComponent<ToggleSound>();
        toggleSound.coll = Box(toggle, 0.6f, 0.6f);
        Sprite("sound", toggle.transform);
        toggleSound.addImg = Picture("muted", toggle.transform);

        var social = Obj("SocialButtons", ui);
        social.layer = UiLayer;
        Button("achievements", "ShowAch", social.transform, -1.6f, 4.25f);
        Button("leaderboards", "ShowLadder", social.transform, 1.6f, 4.25f);
        // The social buttons start hidden along with their parent.
        social.SetActive(false);
        game.socialBoutons = social;
    }

    static void BuildPlayUi(Game game, Transform ui)
    {
        game.boutonBackObj = Button("back", "GoBack", ui, -2.3f, 4.25f);
        game.boutonRestartObj = Button("restart", "Restart", ui, 2.3f, 4.25f);
        game.boutonTutoCell = Button("cell-tutorial", "TutoCell", ui, -0.87f, -3.9f);

        var score = Obj("Score", ui, 0, 4.0f).AddComponent<UiScore>();
        score.scoreT = Label("ScoreText", score.transform);
        game.uiScore = score;

        var high = Obj("HighScore", ui, 1.6f, 4.0f);
        var uiHigh = high.AddComponent<UiHigh>();
        uiHigh.textI = Picture("best", high.transform, 0, 0.2f);
        uiHigh.shadowI = Picture("best", high.transform, 0, 0.2f);
        (uiHigh.bestSp, uiHigh.goalSp, uiHigh.recordSp, uiHigh.objectifSp) = (new Sprite("best"), new Sprite("goal"), new Sprite("fr-best"), new Sprite("fr-goal"));
        game.uiHigh = uiHigh;
        game.highScoreT = Label("HighScoreText", high.transform, 0, -0.15f);
        game.highScoreObj = high;

        game.unlockGoalInfo = Info("UnlockGoal", ui, 1.6f, 3.5f);
        game.timerInfo = Info("Timer", ui, -1.6f, 3.5f);
        game.levelInfo = Info("LevelInfo", ui, -1.2f, 4.0f);
        game.advTimerInfo = Info("AdventureTimer", ui, 0f, 3.5f);
        // timerAnimator is a non-public field of Game, so it is filled by reflection. If Game has
        // no instance field of that name, GetField returns null and this line throws while the
        // scene builds.
        typeof(Game).GetField("timerAnimator", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(game, game.advTimerInfo.gameObject.AddComponent<Animator>());
    }

    static void BuildPopups(Game game, Transform ui)
    {
        var askReset = Popup("AskReset", ui);
        // The question sprite sits on a panel raised by 1, and the yes and no buttons sit at y -2,
        // 0.9 either side of the centre.
        Sprite("reset-question", Panel("reset-question", askReset, 1f).transform);
        Button("yes-reset", "GoReset", askReset.transform, -0.9f, -2f);
        Button("no-reset", "CancelReset", askReset.transform, 0.9f, -2f);
        game.askResetObj = askReset;

        var askBack = Popup("AskBack", ui);
        Button("play-again", "GoRestart", askBack.transform, -0.9f, -1.2f);
        Button("menu", "CancelRestart", askBack.transform, 0.9f, -1.2f);
        game.askBackObj = askBack;

        var gameOver = Popup("GameOver", ui, 1.2f);
        Sprite("game-over", Panel("game-over", gameOver).transform);
        game.gameOverObj = gameOver;

        var newScore = Popup("NewBest", ui, 1.2f);
        Sprite("new-best", Panel("new-best", newScore).transform);
        Button("level-leaderboard", "ShowLadderLevel", newScore.transform, 0, -0.6f);
        var ranking = Obj("Ranking", newScore.transform, 0, 0.6f).AddComponent<RankingInfo>();
        ranking.rankT = Label("RankText", ranking.transform);
        // The rank text and its shadow are two labels at the same spot.
        ranking.shadowT = Label("RankShadow", ranking.transform);
        game.gameNewScoreObj = newScore;
        game.rankingInfo = ranking;

        game.creditsObj = Closer("credits-page", ui);
        game.tutoVoidCell = Closer("tutorial-void", ui, "EndTutoCell");
        game.tutoDarkCell = Closer("tutorial-dark", ui, "EndTutoCell");
        game.tutoBrightCell = Closer("tutorial-bright", ui, "EndTutoCell");
        game.tutoStarCell = Closer("tutorial-star", ui, "EndTutoCell");

        var howToObj = Popup("HowTo", ui);
        var howTo = howToObj.AddComponent<UiHowTo>();
        // Three page panels, page-1 to page-3, each 0.8 above the popup's centre; like any panel,
        // each blocks taps.
        howTo.pages = Enumerable.Range(1, 3).Select(i => Panel("page-" + i, howToObj, 0.8f)).ToArray();
        var pageLanguage = howToObj.AddComponent<LanguageChange>();
        pageLanguage.images = new Image[0];
        // The i-th renderer sits on the i-th page, and language01 lists the French pages in the
        // same order.
        pageLanguage.renderers = howTo.pages.Select((page, i) => Sprite("how-to-" + (i + 1), page.transform)).ToArray();
        pageLanguage.language01 = Sprites("fr-how-to-", "1", "2", "3");
        howTo.backB = Button("how-to-back", "BackHowTo", howToObj.transform, -1.2f, -2.7f).GetComponent<BoutonSimple>();
        howTo.nextB = Button("how-to-next", "NextHowTo", howToObj.transform, 1.2f, -2.7f).GetComponent<BoutonSimple>();
        game.howToObj = howTo;
        game.langChangers = new[] { game.titleObj.GetComponent<LanguageChange>(), pageLanguage };

        var levelObj = Popup("LevelCard", ui, 0.5f);
        var level = levelObj.AddComponent<Level>();
        // The card's Image goes on its panel object, so the visible card is also the box that
        // stops taps behind it.
        level.img = Panel("card", levelObj).AddComponent<Image>();
        level.shadow = Obj("card-shadow", levelObj.transform).AddComponent<Image>();
        level.goalT = Label("Goal", levelObj.transform, 0, -0.8f);
        level.shadowT = Label("GoalShadow", levelObj.transform, 0, -0.8f);
        // 21 card sprites per language, level-0 to level-20.
        level.sprites = Enumerable.Range(0, 21).Select(i => new Sprite("level-" + i)).ToArray();
        level.spritesFR = Enumerable.Range(0, 21).Select(i => new Sprite("fr-level-" + i)).ToArray();
        game.levelShower = level;

        // Five movers, all at the same place 2.8 units below the centre.
        game.smallMover = Mover("small-unlocked", ui);
        game.largeMover = Mover("large-unlocked", ui);
        game.specialMover = Mover("other-unlocked", ui);
        game.questMover = Mover("quest-unlocked", ui);
        game.fastMover = Mover("fast-unlocked", ui);
    }
}

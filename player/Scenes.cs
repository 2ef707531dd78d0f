// The build's scenes, made in code as the scene files would hold them: each object named, with the
// components and references that the scripts' public fields ask for. Textures and sprites are
// blank placeholders named after what they show.
using System;
using System.Linq;
using CodeStage.AntiCheat.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each scene method creates its objects straight into Engine.objects through GameObject's
/// constructor; Engine.Load removes the previous scene's objects before calling it.
/// </summary>
static class Scenes
{
    public static void Register()
    {
        // A scene's build index is its position in this list, so Logo is 0, the scene Main loads
        // first, and MainMenu 1 is 1.
        SceneManager.scenes.Add(("Logo", Logo));
        SceneManager.scenes.Add(("MainMenu 1", MainMenu));
        // Indices 2 to 41 all build the same Stage layout under the names Stage 2 to Stage 41, so
        // the list holds 42 scenes.
        for (int i = 2; i <= 41; i++) SceneManager.scenes.Add(("Stage " + i, Stage));
    }

    static void Logo()
    {
        Add<LogoScreen>("Logo", s => s.Logo = Image(s.gameObject, "Logo"));
    }

    static void MainMenu()
    {
        // Four stations stand 10 units apart along x, each turned 90 degrees further than the
        // last; Station2 sits at (20, 0, 0) with heading 180.
        Transform[] stations = Enumerable.Range(0, 4).Select(i => At(new GameObject("Station" + i), i * 10, 0, i * 90).transform).ToArray();
        GameObject[] panels = Enumerable.Range(0, 4).Select(i => new GameObject("MenuPanel" + i)).ToArray();
        Add<MenuControlScr>("MainCamera", m =>
        {
            m.target = stations;
            // Four zero angles, the same count as the stations and panels.
            m.targetRotation = new float[4];
            m.uiMenus = panels;
        });

        // Cars 1 to 5 take their names from Constants.Cars, so that table needs entries up to
        // index 5; car 3 stands at (0, 3, 0).
        GameObject[] cars = Enumerable.Range(1, 5).Select(i => At(Renderer(Constants.Cars[i].Name), 0, i, 0)).ToArray();
        Add<MenuObjects>("MenuObjects", m =>
        {
            m.cars = cars;
            // This array, TracksImages and MapsImages get a null slot 0, so index 1 belongs to car
            // or track 1; the car objects themselves fill this one.
            m.carsMaterials = new GameObject[] { null }.Concat(cars).ToArray();
            m.TracksImages = new Texture2D[] { null }.Concat(Enumerable.Range(1, 4).Select(i => Texture("Track " + i))).ToArray();
            m.MapsImages = new Texture2D[] { null }.Concat(Enumerable.Range(1, 4).Select(i => Texture("Map " + i))).ToArray();
            // This array has no null slot: index 0 holds car 1's picture, and only cars 1 to 4
            // have one.
            m.CarsImages = Enumerable.Range(1, 4).Select(i => new Sprite { name = Constants.Cars[i].Name + " Picture" }).ToArray();
            m.lockedImage = Texture("Locked");
            // The Image starts with no sprite, which show prints as none.
            m.TrialCar = Image(new GameObject("TrialCar"), null);
            m.timeTrial = Renderer("TimeTrialTrack").GetComponent<MeshRenderer>();
            m.timeTrialMap = Renderer("TimeTrialMap").GetComponent<MeshRenderer>();
            m.stageSelect = Renderer("SingleRaceTrack").GetComponent<MeshRenderer>();
            m.stageMap = Renderer("SingleRaceMap").GetComponent<MeshRenderer>();
            m.timeTrialTitle = Text("TimeTrialTitle");
            m.stageSelectTitle = Text("SingleRaceTitle");
            m.RequiredTimeTrial = Text("TimeToBeat");
            m.BestTimeTrial = Text("TimeTrialBestTime");
            m.BestSingleRace = Text("SingleRaceBestTime");
            m.coinsAvailable = Text("Coins");
            m.confirmUpgrade = Text("UpgradePrompt");
            // These objects carry only a Transform, so show reports just their position, rotation
            // and whether they are active.
            m.nextTimeTrial = new GameObject("NextTimeTrialButton");
            m.nextCarSingleRace = new GameObject("NextCarButton");
            m.upgradeesButton = new GameObject("UpgradesButton");
            m.nextTrackSingleRace = new GameObject("NextTrackButton");
            m.confirmuUpgradeButton = new GameObject("ConfirmUpgradeButton");
            m.buyCoinsUpgradeButton = new GameObject("BuyCoinsButton");
            m.lockedCarUi = new GameObject("LockedCarPanel");
            m.buyCarPanel = new GameObject("BuyCarPanel");
            m.buyCarButton = new GameObject("BuyCarButton");
            // Five bars and five buttons, indexed 0 to 4.
            m.UpgradeBars = Enumerable.Range(0, 5).Select(i => Image(new GameObject("UpgradeBar" + i), null)).ToArray();
            m.UpgradeButtons = Enumerable.Range(0, 5).Select(i => Image(new GameObject("UpgradeButton" + i), null)).ToArray();
        });
        Add<AdManager>("AdManager", null);

        GameObject outline = new GameObject("SelectionOutline");
        // Both buttons share one outline object; Button1 stands at y -1 and Button2 at y -2.
        for (int i = 1; i <= 2; i++) At(Add<SimpleSelectionScr>("Button" + i, s => s.selOutline = outline).gameObject, 0, -i, 0);
        Add<SimpleRotator>("LoadingWheel", null);
        Add<ActRotatorExample>("Turntable", null);
    }

    static void Stage()
    {
        Text finish = Text("FinishPanel");
        // The panel is inactive, but GameInit still gets its Text and object, and show lists the
        // panel only once something activates it.
        finish.gameObject.SetActive(false);
        // The Player tag and the Collider let touch pass this car's Collider as the argument of
        // OnTriggerEnter.
        GameObject car = new GameObject("Car") { tag = "Player" };
        car.AddComponent<Collider>();
        Add<GameInit>("GameInit", g =>
        {
            // Built inside the setup, so the timer exists before GameInit's Awake runs.
            g.GUIlaptimer = Text("LapTimer");
            g.finTimesTxt = finish;
            g.finishUi = finish.gameObject;
            g.cars = new[] { car };
            g.carStartPos = new GameObject("CarStart");
        });
        Add<CoundownScr>("Countdown", c =>
        {
            // The countdown Image sits on the script's own object with no sprite; the four sprites
            // are named 3, 2, 1 and Go.
            c.numbersImg = Image(c.gameObject, null);
            c.itemA = new Sprite { name = "3" };
            c.itemB = new Sprite { name = "2" };
            c.itemC = new Sprite { name = "1" };
            c.itemD = new Sprite { name = "Go" };
        });
        Add<FadeScreen>("BlackScreen", f =>
        {
            f.blackScreen = Image(f.gameObject, null);
            // The black screen starts fully opaque.
            f.blackScreen.color = new Color(0, 0, 0, 1);
        });
        // The checkpoints have no script, only the tag and a Collider, so FindGameObjectsWithTag
        // and touch can both reach them.
        for (int i = 1; i <= 3; i++) new GameObject("Checkpoint" + i) { tag = "Checkpoint" }.AddComponent<Collider>();
        // The Collider is added inside the setup, so it is present when this object's Awake runs.
        Add<FinishScr>("Finish", f => f.gameObject.AddComponent<Collider>());
        Add<PassFinishLine>("FinishLine", p => p.gameObject.AddComponent<Collider>());
    }

    // The script's fields are set before its object is activated, so Awake and OnEnable see them.
    static T Add<T>(string name, Action<T> setup) where T : MonoBehaviour, new()
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        T script = gameObject.AddComponent<T>();
        setup?.Invoke(script);
        // Activation runs Awake and OnEnable on every component in the order it was added, the
        // ones that the setup added included.
        gameObject.SetActive(true);
        return script;
    }

    static GameObject At(GameObject gameObject, float x, float y, float heading)
    {
        // Objects sit at z 0 and turn only about y, so a heading of 90 gives Euler angles (0, 90,
        // 0).
        gameObject.transform.position = new Vector3(x, y, 0);
        gameObject.transform.rotation = Quaternion.Euler(0, heading, 0);
        return gameObject;
    }

    static Texture2D Texture(string name)
    {
        return new Texture2D { name = name };
    }

    static Text Text(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    static Image Image(GameObject gameObject, string sprite)
    {
        Image image = gameObject.AddComponent<Image>();
        // A null name gives no Sprite at all, which show prints as none.
        image.sprite = sprite == null ? null : new Sprite { name = sprite };
        return image;
    }

    static GameObject Renderer(string name)
    {
        // The MeshRenderer comes with a new Material whose mainTexture stays null until a script
        // sets it, and show prints it as none.
        GameObject gameObject = new GameObject(name);
        gameObject.AddComponent<MeshRenderer>();
        return gameObject;
    }
}

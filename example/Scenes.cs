using UnityEngine;

/// <summary>
/// The scenes' objects, as their scene files would hold them: only what the scripts look up, and
/// blank placeholders for the art. The cameras stand 6·√3 in front of z = 0, so there one unit is
/// 50 pixels of the 800 x 600 screen and the point (0, 0, 0) is at its centre.
/// </summary>
public static class Scenes
{
    const float CameraDistance = 10.3923f;

    public static void Register()
    {
        Engine.scenes["01_menu"] = Menu;
        Engine.scenes["02_game"] = Game;
        Engine.scenes["shop"] = Shop;
    }

    static GameObject Make(string name, Transform parent, float x, float y, float z)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static GameObject Box(string name, Transform parent, Vector3 position, Vector3 size)
    {
        GameObject go = Make(name, parent, position.x, position.y, position.z);
        go.transform.localScale = size;
        go.AddComponent<BoxCollider>();
        return go;
    }

    static TextMesh Text(string name, Transform parent, float x, float y, string text)
    {
        GameObject go = Make(name, parent, x, y, 0);
        go.AddComponent<Renderer>().material = new Material { name = "font" };
        TextMesh tm = go.AddComponent<TextMesh>();
        tm.text = text;
        return tm;
    }

    /// <summary>A prefab: an asset, not an object of the scene.</summary>
    static GameObject Asset(GameObject go)
    {
        Engine.objects.Remove(go);
        return go;
    }

    static void Lighting()
    {
        Environment environment = Make("Environment", null, 0, 0, 0).AddComponent<Environment>();
        environment.fog = true;
        environment.fogMode = FogMode.Linear;
        environment.fogColor = new Color(0.5f, 0.6f, 0.7f);
        environment.fogStartDistance = 10;
        environment.fogEndDistance = 60;
        environment.ambientLight = new Color(0.3f, 0.3f, 0.3f);
        environment.skybox = new Material { name = "sky" };
    }

    public static void Menu()
    {
        Localization localization = Make("Localization", null, 0, 0, 0).AddComponent<Localization>();
        localization.rusFont = new Font { name = "rus_font" };
        localization.rusFontMat = new Material { name = "rus_font_mat" };
        Material logo = new Material { name = "logo" };
        localization.materials = new MaterialToLocalizate[] { new MaterialToLocalizate { material = logo, rusTexture = new Texture { name = "logo_rus" }, engTexture = new Texture { name = "logo_eng" } } };
        Make("logo", null, 0, 5, 0).AddComponent<Renderer>().material = logo;
        Lighting();
        Make("InputManager", null, 0, 0, 0).AddComponent<InputManager>();

        GameObject main = Make("MainMenu", null, 0, 0, -CameraDistance);
        main.AddComponent<Camera>();
        main.AddComponent<MainMenu>();
        Box("START", main.transform, Vector3.zero, new Vector3(4, 1, 1));
        HelpAnim help = Make("HelpAnim", main.transform, 0, 0, 0).AddComponent<HelpAnim>();
        help.materialsToAnim = new Material[] { new Material { name = "help_arrow" }, new Material { name = "help_frame" }, new Material { name = "help_font" } };
        string[] hints = { "SOUND", "MUSIC", "CUPS", "NAME", "SCORE", "START", "CONTINUE", "EXIT" };
        help.textMeshes = new TextMesh[hints.Length];
        for (int i = 0; i < hints.Length; i++)
        {
            help.textMeshes[i] = Text("hint_" + hints[i], help.transform, -7, 4 - i, hints[i]);
            help.textMeshes[i].renderer.material = help.materialsToAnim[2];
        }

        GameObject select = Make("LevelSelect", null, 0, 0, -CameraDistance);
        select.AddComponent<Camera>();
        LevelSelect levelSelect = select.AddComponent<LevelSelect>();
        levelSelect.locations = Make("locations", select.transform, 0, 0, 0);
        levelSelect.locations.AddComponent<Animation>().clips["select_location"] = new AnimationState();
        levelSelect.locationLock = new GameObject[5];
        for (int n = 0; n < 8; n++)
        {
            Transform location = Box("LOCATION_" + n, levelSelect.locations.transform, new Vector3((n - 2.5f) * 2.4f, 0, 0), new Vector3(2, 2, 1)).transform;
            Text("levels", location, location.position.x, 0.5f, "");
            Text("stars", location, location.position.x, -0.5f, "");
            if (n < levelSelect.locationLock.Length)
            {
                levelSelect.locationLock[n] = Make("lock", location, location.position.x, 0, -0.5f);
                levelSelect.locationLock[n].AddComponent<Renderer>().material = new Material { name = "lock" };
            }
        }
        levelSelect.levels = Make("levels", select.transform, 0, 0, 0);
        GameObject[] level = new GameObject[20];
        for (int n = 0; n < level.Length; n++)
        {
            level[n] = Box("LEVEL_" + n, levelSelect.levels.transform, new Vector3((n % 5 - 2) * 3, 3 - n / 5 * 2, 0), new Vector3(2.5f, 1.5f, 1));
            Make("button_locked", level[n].transform, level[n].transform.position.x, level[n].transform.position.y, -0.5f);
        }
        levelSelect.hideBonus = new GameObject[] { level[0], level[1], level[2], level[3], level[4], level[15], level[16], level[17], level[18], level[19] };
        GameObject back = Box("BACK", select.transform, new Vector3(-7, -5, 0), new Vector3(1.5f, 1, 1));
        levelSelect.locationText = Text("locationText", select.transform, 0, 5, "");
        levelSelect.loding = Text("loding", select.transform, 0, -5, "LOADING...").gameObject;
        levelSelect.fbLike = Make("fbLike", select.transform, 7, -5, 0);
        levelSelect.hideWhenLoding = new GameObject[] { levelSelect.locations, levelSelect.levels, back };
        levelSelect._web = Make("_web", select.transform, 0.5f, 0.5f, 0);
        levelSelect._web.AddComponent<GUITexture>().pixelInset = new Rect(-200, -150, 400, 300);
        levelSelect._ok = Make("_ok", levelSelect._web.transform, 0.5f, 0.5f, 0);
        levelSelect._ok.AddComponent<GUITexture>().pixelInset = new Rect(0, -140, 100, 40);
        levelSelect._buy = Make("_buy", levelSelect._web.transform, 0.5f, 0.5f, 0);
        levelSelect._buy.AddComponent<GUITexture>().pixelInset = new Rect(60, -140, 100, 40);
        levelSelect.WebMat = new Material { name = "web" };
    }

    public static void Game()
    {
        GameObject camera = Make("Main Camera", null, 0, 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraClass>();
        LevelGame level = Make("LevelGame", null, 0, 0, 0).AddComponent<LevelGame>();
        level.curentBeam = Box("beam", level.transform, new Vector3(0, 1, 0), new Vector3(4, 0.3f, 0.3f)).transform;
        GameObject bomb = Box("bomb", level.transform, new Vector3(0, 1, 0), new Vector3(0.2f, 0.2f, 0.2f));
        bomb.active = false;
        level.bomb = bomb.AddComponent<BombClass>();
        level.cameraStartPosition = new CameraStartPosition(0, 20, 5, 1);
        GameMenu menu = Make("GameMenu", null, 0, 0, 0).AddComponent<GameMenu>();
        menu.menu = Make("menu", menu.transform, 0, 0, 0);
        menu.menu.active = false;
        Prefabs prefabs = Make("Prefabs", null, 0, 0, 0).AddComponent<Prefabs>();
        prefabs.boomPrefab = Asset(new GameObject("boom")).AddComponent<BoomClass>();
        prefabs.burnPrefab = Asset(new GameObject("burn"));
        Make("heightPlane", null, 0, 2, 0).AddComponent<HeightPlaneClass>();
        Lighting();
        Make("InputManagerGame", null, 0, 0, 0).AddComponent<InputManagerGame>();
    }

    public static void Shop()
    {
        Make("IW_Test", null, 0, 0, 0).AddComponent<IW_Test>();
    }
}

// The viewer's scene, built in code as the engine would load it: the objects that the scripts'
// public fields and Find calls expect, named as the scripts name them, with their references and
// the buttons' click lists set as the inspector would set them.
using System;
using System.Collections.Generic;
using System.IO;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Everything is built in the constructor. Each object is entered in `objects` as it is made, and
/// later steps fetch earlier ones with this[name]. A name looked up before it is made throws
/// KeyNotFoundException, so the order of steps matters.
/// </summary>
public class Scene
{
    /// <summary>Every object of the scene by name, live or not.</summary>
    public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    /// <summary>
    /// Collects each LanguageChangeObject as it is made: the control panel, the hotspots and the
    /// localized labels. These reach LanguageManager as an array near the end of the constructor,
    /// so every Localize or Hotspot call must come before that.
    /// </summary>
    readonly List<LanguageChangeObject> languageObjects = new List<LanguageChangeObject>();

    /// <summary>
    /// Reaches inactive objects too, such as the explosion groups and the prefab. An unknown name
    /// throws.
    /// </summary>
    public GameObject this[string name] => objects[name];

    /// <summary>
    /// The order is fixed by the lookups. x405_Explosion is moved only after Model("x405") made it,
    /// the lights and strips come after the models, and the pedals need Standanlage_Main.
    /// </summary>
    public Scene(string dataPath, bool useStandardLanguageFile, bool showLangSelectAtStartup)
    {
        // Hotspot.Start finds the object by this exact name and reads GlobalVars, ChangeModelMenu
        // and LanguageManager from it, so all three must sit on this one object.
        GameObject globalScripts = Make("Global Scripts", null, Vector3.zero);
        GlobalVars globalVars = globalScripts.AddComponent<GlobalVars>();
        ChangeModelMenu menu = globalScripts.AddComponent<ChangeModelMenu>();
        LanguageManager languages = globalScripts.AddComponent<LanguageManager>();
        WeldControllerS weldS = globalScripts.AddComponent<WeldControllerS>();
        ScreenshotTool screenshots = globalScripts.AddComponent<ScreenshotTool>();
        ActivateGUIOnPlay activateGui = globalScripts.AddComponent<ActivateGUIOnPlay>();
        MiddleMouseDrag middleMouse = globalScripts.AddComponent<MiddleMouseDrag>();

        // The tag is set on MainCamera. MenuCamera starts inactive, and both cameras are handed to
        // ChangeModelMenu further down.
        GameObject mainCamera = Make("MainCamera", null, new Vector3(0, 0, -10), typeof(Camera));
        mainCamera.tag = "MainCamera";
        GameObject menuCamera = Make("MenuCamera", null, new Vector3(0, 0, -10), typeof(Camera), typeof(FlickGesture));
        menuCamera.SetActive(false);

        // The models, their parts, hotspots and moving pieces.
        GameObject rotationGroup = Make("RotationGroup", null, Vector3.zero);
        // A small marker at the rotation group's origin, given to MiddleMouseDrag as its
        // VisibilityCheckObject.
        Part("VisibilityCheck", rotationGroup, Vector3.zero, 0.1f);
        // Far below the models: seen only when they are turned or moved to show their underside.
        Part("Underside", rotationGroup, new Vector3(0, -12, 0), 0.5f, typeof(LookProtectionDownside));
        // Each model takes two language items from firstItem: c305 uses 7 and 8, x405 uses 9 and
        // 10, and Standanlage uses 11 and 12. The second hotspot is named after the last argument,
        // for example c305_Hotspot_Wire_Feed.
        Model("c305", rotationGroup, 7, "Wire_Feed");
        Model("x405", rotationGroup, 9, "Drive");
        // The Standanlage's exploded view reuses the x405 parts, so they are live for both models.
        this["x405_Explosion"].transform.SetParent(rotationGroup.transform);
        Model("Standanlage", rotationGroup, 11, "Pedals");
        // Three inactive lights sit under each model's main part, at x 0.2, 0.4 and 0.6.
        // WasserWaechterController receives them per model at the end.
        foreach (string model in new[] { "c305", "x405", "Standanlage" })
            for (int i = 1; i <= 3; i++) Part(model + "_Light" + i, this[model + "_Main"], new Vector3(i * 0.2f, 0.6f, -0.5f), 0.1f).SetActive(false);
        GameObject c305 = this["c305_Main"], x405 = this["x405_Main"], standanlage = this["Standanlage_Main"];
        // Each main part gets a top and a bottom strip with ScrollTex, named from the main part:
        // c305_Main gives c305_TopStrip and c305_BottomStrip. The weld controllers and
        // FusstasterControl fetch the strips by these names.
        foreach (GameObject main in new[] { c305, x405, standanlage })
        {
            Part(main.name.Replace("_Main", "_TopStrip"), main, new Vector3(0.2f, 0.3f, -0.5f), 0.2f, typeof(ScrollTex));
            Part(main.name.Replace("_Main", "_BottomStrip"), main, new Vector3(0.2f, -0.3f, -0.5f), 0.2f, typeof(ScrollTex));
        }
        Part("c305_TopArm", c305, new Vector3(0, 0.5f, 0), 0.3f);
        Part("c305_BottomArm", c305, new Vector3(0, -0.5f, 0), 0.3f);
        // Each joint sits at the origin of its own parent object, 0.4 either side of c305.
        // WeldController receives both the joints and their parents.
        Part("c305_Joint1", Make("c305_Joint1Parent", c305, new Vector3(0.4f, 0, 0)), Vector3.zero, 0.1f);
        Part("c305_Joint2", Make("c305_Joint2Parent", c305, new Vector3(-0.4f, 0, 0)), Vector3.zero, 0.1f);
        SlideUvHelper display = Part("c305_Display", c305, new Vector3(0, 0.2f, -0.5f), 0.2f, typeof(SlideUvHelper)).GetComponent<SlideUvHelper>();
        display.xOffset = 0.5f;
        display.yOffset = 0.25f;
        // The control panel uses language item 6 and is registered like the other language
        // objects. Its tooltip is an inactive TextMesh one unit above it.
        GameObject controlPanel = Part("c305_ControlPanel", c305, new Vector3(0.3f, 0.3f, -0.5f), 0.2f);
        languageObjects.Add(controlPanel.AddComponent<ControlPanelMouseOver>());
        controlPanel.GetComponent<ControlPanelMouseOver>().LanguageXmlId = 6;
        Make("c305_ControlPanel_Tooltip", controlPanel, Vector3.up, typeof(TextMesh)).SetActive(false);
        Part("x405_Drive", x405, new Vector3(-0.655f, -2.222898f, -0.2070229f), 0.3f);
        Part("x405_EBox_Lid", x405, new Vector3(0, 0.3f, 0.5f), 0.3f);
        Part("x405_EBox_Boards", x405, new Vector3(0, 0, 0.4f), 0.3f);
        Part("x405_Variant_A", x405, new Vector3(0, 0.4f, 0), 0.3f);
        // Variant B sits where A does but starts inactive. ToggleModels receives both.
        Part("x405_Variant_B", x405, new Vector3(0, 0.4f, 0), 0.3f).SetActive(false);
        Part("Standanlage_Drive", standanlage, new Vector3(0, -1.385f, 0), 0.3f);
        GameObject rotatePoint = Make("rotatePoint", null, new Vector3(0, 0, 2));

        // FusstasterControl drives Standanlage_Drive and its top strip. currentUpPos starts at the
        // control's own ZeroPos. The three pedals, each pointing back to the control, sit side by
        // side at x -0.5, 0 and 0.5.
        var fusstaster = Make("FusstasterControl", null, Vector3.zero).AddComponent<FusstasterControl>();
        fusstaster.MainDrive = this["Standanlage_Drive"];
        fusstaster.globalVars = globalVars;
        fusstaster.ScrollTex = this["Standanlage_TopStrip"].GetComponent<ScrollTex>();
        fusstaster.currentUpPos = fusstaster.ZeroPos;
        fusstaster.FT1 = Pedal("Pedal_Open", FusstasterPress.ActionType.Open, -0.5f, fusstaster);
        fusstaster.FT2 = Pedal("Pedal_Close", FusstasterPress.ActionType.Close, 0, fusstaster);
        fusstaster.FT3 = Pedal("Pedal_Weld", FusstasterPress.ActionType.Weld, 0.5f, fusstaster);

        // The touch surface that rotates and zooms the models.
        GameObject touchSurface = Make("TouchSurface", null, Vector3.zero, typeof(TapGesture), typeof(PanGesture),
            typeof(PressGesture), typeof(ReleaseGesture), typeof(SimpleScaleGesture));
        // Turns the rotation group about rotatePoint. The info box drag handle receives this same
        // component.
        var rotate = touchSurface.AddComponent<DragRotateObject>();
        rotate.objectToRotate = rotationGroup;
        rotate.rotationPivot = rotatePoint;
        // The zoom collider is made as a unit box whose scale is then overwritten to a flat 20 by
        // 20 panel, and it starts inactive.
        var zoom = touchSurface.AddComponent<ZoomObject>();
        zoom.pivot = Make("ZoomPivot", null, Vector3.zero).transform;
        zoom.cam = mainCamera.transform;
        zoom.ColliderGameObject = Part("ZoomCollider", null, Vector3.zero, 1);
        zoom.ColliderGameObject.transform.localScale = new Vector3(20, 20, 0.1f);
        zoom.ColliderGameObject.SetActive(false);
        zoom.useRayCastPivot = true;
        zoom.GV = globalVars;
        zoom.objectToScale = rotationGroup;

        var explosion = Make("ExplosionController", null, Vector3.zero).AddComponent<ExplosionController>();
        var ww = Make("WasserWaechterController", null, Vector3.zero).AddComponent<WasserWaechterController>();
        var ebox = Make("EBoxAnimationControl", null, Vector3.zero).AddComponent<EBoxAnimationControl>();
        ebox.EBoxDeckel = this["x405_EBox_Lid"];
        ebox.Boards = this["x405_EBox_Boards"];
        var weld = Make("WeldController", null, Vector3.zero).AddComponent<WeldController>();
        weld.TopArm = this["c305_TopArm"];
        weld.BottomArm = this["c305_BottomArm"];
        weld.TopStrip = this["c305_TopStrip"];
        weld.BottomStrip = this["c305_BottomStrip"];
        weld.Joint1 = this["c305_Joint1"];
        weld.Joint2 = this["c305_Joint2"];
        weld.Joint1Parent = this["c305_Joint1Parent"];
        weld.Joint2Parent = this["c305_Joint2Parent"];
        // WeldControllerS is not made here: it was added to Global Scripts at the start. Only its
        // references are set here.
        var weldC = Make("WeldControllerC", null, Vector3.zero).AddComponent<WeldControllerC>();
        weldC.MainDrive = this["x405_Drive"];
        weldC.TopStrip = this["x405_TopStrip"];
        weldC.BottomStrip = this["x405_BottomStrip"];
        weldC.rotationGroup = rotationGroup;
        weldS.MainDrive = this["Standanlage_Drive"];
        weldS.TopStrip = this["Standanlage_TopStrip"];
        weldS.BottomStrip = this["Standanlage_BottomStrip"];
        weldS.rotationGroup = rotationGroup;
        var toggle = Make("ToggleModels", null, Vector3.zero).AddComponent<ToggleModels>();
        toggle.Model1 = this["x405_Variant_A"];
        toggle.Model2 = this["x405_Variant_B"];
        // A box 60 across, 30 units behind the models. GlobalVars receives it so that the
        // background can be toggled.
        Part("Background", null, new Vector3(0, 0, 30), 60);

        // The UI, shown by ActivateGUIOnPlay.
        GameObject canvas = Ui("Canvas", null, 960, 540, 1920, 1080);
        canvas.SetActive(false);
        // The model menu sits 400 px below the canvas centre, with its three buttons 200 px apart.
        GameObject modelMenu = Ui("GUI_changeModel_Menue", canvas, 0, -400, 600, 80);
        MakeButton("Button_Previous", modelMenu, -200, 0, "<", menu.switchToLastModel);
        MakeButton("Button_Select", modelMenu, 0, 0, "Select", menu.selectCurrentModel).AddComponent<MenuModelMouseOver>().changeModelMenu = menu;
        MakeButton("Button_Next", modelMenu, 200, 0, ">", menu.switchToNextModel);
        // The overview button's Button field refers to its own object.
        var overview = MakeButton("Button_Modelluebersicht", canvas, -800, 480, "Model overview", menu.OpenModelMenu)
            .AddComponent<ModelOverviewButton>();
        overview.Button = overview.gameObject;
        overview.globalVars = globalVars;
        overview.c305Expl = this["c305_Explosion"];
        overview.x405Expl = this["x405_Explosion"];
        // The three listeners run in the order given: texts and hotspots are reset, the view is
        // framed, and then the overview button is set active.
        MakeButton("Button_ExitHotspot", canvas, -800, 420, "Back", globalVars.resetTextsAndHotspots, globalVars.frameView, overview.SetButtonActive);
        // GUI_Sprachauswahl is looked up only when the button is clicked, because the object is
        // made further down.
        MakeButton("Button_Language", canvas, -800, 360, "Language", () => this["GUI_Sprachauswahl"].SetActive(true));

        GameObject actions = Ui("GUI_Actions", canvas, 800, 0, 300, 1000);
        // Action lowers y before placing each button, so the first sits at 415 and each next one
        // 45 px lower. After sixteen actions y is -260, and the slider goes one step lower, at
        // -305, without changing y.
        float y = 460;
        GameObject Action(string name, string label, params UnityAction[] onClick) => MakeButton(name, actions, 0, y -= 45, label, onClick);
        Action("Button_Explosion", "Exploded view", explosion.startAnimation);
        // Starts hidden and is handed to ExplosionController as its back button.
        Action("Button_ExplosionBack", "Assemble", explosion.resetAnimation).SetActive(false);
        Action("Button_Weld_c305", "Weld c305", weld.startWeldAnimation);
        Action("Button_WeldStop_c305", "Stop c305", weld.stopAnimation);
        Action("Button_Weld_x405", "Weld x405", weldC.startWeldAnimation);
        Action("Button_WeldStop_x405", "Stop x405", weldC.stopAnimation);
        Action("Button_Weld_Standanlage", "Weld Standanlage", weldS.startWeldAnimation);
        Action("Button_WeldStop_Standanlage", "Stop Standanlage", weldS.stopAnimation);
        Action("Button_ShortWeld", "Short weld", weldS.startShortWeldAnimation);
        Action("Button_ShortWeldStop", "Stop short weld", weldS.stopShortAnimation);
        Action("Button_Fusstaster_Weld", "Pedal weld", fusstaster.Weld);
        Action("Button_EBox_Open", "Open e-box", ebox.StartEBoxAnimation);
        Action("Button_EBox_Close", "Close e-box", ebox.StopEBoxAnimation);
        Action("Button_Screenshot", "Screenshot", screenshots.TakeScreenshot);
        // The screenshot folder is taken from the data path when the button is clicked.
        Action("Button_ShowScreenshots", "Screenshots", () => screenshots.ShowExplorer(dataPath + "/Screenshots"));
        Action("Button_ToggleModels", "Toggle models", toggle.toggleModel);
        Action("Button_Background", "Background", globalVars.ToggleBackground);
        // The slider is made directly rather than through MakeButton. Its listener drops the value
        // it is given.
        ww.slider = Ui("WasserWaechter_Slider", actions, 0, y - 45, 280, 30, typeof(Slider)).GetComponent<Slider>();
        ww.slider.onValueChanged.AddListener(value => ww.sliderValueChanged());

        GameObject infobox = Ui("INFOBOX", canvas, 0, 0, 600, 400);
        // These are the two Texts that Hotspot.setDescriptionTexts writes a language item's title
        // and text into.
        globalVars.title = Ui("InfoTitle", infobox, 0, 170, 560, 40, typeof(Text)).GetComponent<Text>();
        globalVars.descr = Ui("InfoText", infobox, 0, 60, 560, 160, typeof(Text)).GetComponent<Text>();
        // The image uses language item 5, with a caption TextMesh 90 units below it.
        GameObject image = Ui("InfoImage", infobox, -150, -110, 200, 150, typeof(RawImage));
        Make("InfoImage_Caption", image, new Vector3(0, -90, 0), typeof(TextMesh));
        Localize(image, 5);
        GameObject video = Ui("InfoVideo", infobox, 150, -110, 200, 150, typeof(RawImage), typeof(PlayPauseInfoboxVideo));
        // Given a MovieTexture so that `show` reports whether the video is playing.
        video.GetComponent<RawImage>().texture = new MovieTexture { name = "video" };
        MakeButton("Button_PlayVideo", infobox, 150, -180, "Play", video.GetComponent<PlayPauseInfoboxVideo>().playVideoClick);
        // A full-canvas blocker that starts hidden. The drag handle's two scripts and
        // ChangeModelMenu all receive this same object.
        GameObject screenBlocker = Ui("ScreenBlocker", canvas, 0, 0, 1920, 1080);
        screenBlocker.SetActive(false);
        // A 20 px strip along the top edge of the info box.
        GameObject handle = Ui("InfoDragHandle", infobox, 0, 190, 600, 20, typeof(DragPanel), typeof(DisableRotationOnDrag));
        handle.GetComponent<DragPanel>().screenBlocker = screenBlocker;
        handle.GetComponent<DragPanel>().rotateScript = rotate;
        handle.GetComponent<DisableRotationOnDrag>().screenBlocker = screenBlocker;

        // Finds each label through the "_Text" child that MakeButton names after its button, and
        // gives the labels language items 0 to 4.
        foreach (var label in new[] { ("Button_Select", 0), ("Button_Modelluebersicht", 1), ("Button_ExitHotspot", 2),
            ("Button_Explosion", 3), ("Button_ExplosionBack", 4) })
            Localize(this[label.Item1 + "_Text"], label.Item2);

        // The language selection, its buttons made by LanguageManager from a prefab that is not in
        // the scene (it sits under an inactive holder).
        GameObject languageCanvas = Ui("GUI_Sprachauswahl", null, 960, 540, 1920, 1080);
        GameObject container = Ui("LanguageButtonContainer", languageCanvas, 0, 0, 400, 751);
        // The prefab is built under the Prefabs holder, and the holder is then set inactive, so
        // neither the prefab nor its text is live.
        GameObject prefab = Ui("LanguageButton", Make("Prefabs", null, Vector3.zero), 0, 0, 300, 60, typeof(Button));
        Ui("LanguageButton_Text", prefab, 0, 0, 300, 60, typeof(Text));
        this["Prefabs"].SetActive(false);

        // The menu camera hides the actions while the carousel is open.
        var hideActions = menuCamera.AddComponent<HideOrShowObjects>();
        hideActions.objectsToHide = new[] { actions };
        hideActions.objectsToShow = new GameObject[0];

        globalVars.RotationGroup = rotationGroup;
        globalVars.INFOBOX = infobox;
        globalVars.Background = this["Background"];
        menu.swipeEnabled = true;
        // The model roots are listed, not their _Main parts, in the order c305, x405, Standanlage.
        menu.models = new[] { this["c305"], this["x405"], this["Standanlage"] };
        menu.rotatePoint = rotatePoint;
        menu.rotationGroup = rotationGroup;
        menu.GUI_changeModel_Menue = modelMenu;
        menu.Button_Modelluebersicht = this["Button_Modelluebersicht"];
        menu.Button_ExitHotspot = this["Button_ExitHotspot"];
        menu.MainCamera = mainCamera;
        menu.MenuCamera = menuCamera;
        menu.ScreenBlocker = screenBlocker;
        menu.StartScreenLanguage_Canvas = languageCanvas;
        languages.buttonPrefab = prefab;
        languages.buttonContainer = container.transform;
        languages.GUI_Sprachauswahl = languageCanvas;
        // A copy taken at this point: anything added to languageObjects afterwards would not reach
        // LanguageManager.
        languages.LanguageChangeObjectsArray = languageObjects.ToArray();
        languages.ShowLangSelectAtStartup = showLangSelectAtStartup;
        languages.UseStandardLanguageFile = useStandardLanguageFile;
        // Both language files are read from the resources folder under the data path. If either is
        // missing, File.ReadAllText throws and the scene is not finished.
        languages.StandardLanguageFileDE = new TextAsset(File.ReadAllText(dataPath + "/resources/german.xml"));
        languages.StandardLanguageFileEN = new TextAsset(File.ReadAllText(dataPath + "/resources/english.xml"));
        // One array is shared by the three weld controllers and the explosion controller.
        var hideWhileRunning = new[] { this["Button_Explosion"], this["Button_Modelluebersicht"] };
        weld.buttonsAndObjectsToHide = weldC.buttonsAndObjectsToHide = weldS.buttonsAndObjectsToHide = hideWhileRunning;
        screenshots.objectsToHideForScreenshot = new[] { canvas };
        activateGui.GUI = new[] { canvas };
        middleMouse.ObjectToDrag = rotationGroup;
        middleMouse.VisibilityCheckObject = this["VisibilityCheck"];
        // Each model's three explosion parts, fetched from the inactive groups that Model made. No
        // Standanlage parts are given.
        explosion.obejctsAppearing_c305 = new[] { this["c305_Part1"], this["c305_Part2"], this["c305_Part3"] };
        explosion.obejctsAppearing_x405 = new[] { this["x405_Part1"], this["x405_Part2"], this["x405_Part3"] };
        explosion.buttonsAndObjectsToHide = hideWhileRunning;
        explosion.backButton = this["Button_ExplosionBack"];
        ww.mainModel_c305 = explosion.mainModel_c305 = c305;
        ww.mainModel_x405 = explosion.mainModel_x405 = x405;
        ww.mainModel_Standanlage = explosion.mainModel_Standanlage = standanlage;
        explosion.HotspotContainerToHide_c305 = this["c305_Hotspots"];
        explosion.HotspotContainerToHide_x405 = this["x405_Hotspots"];
        explosion.HotspotContainerToHide_Standanlage = this["Standanlage_Hotspots"];
        ww.c305Lights = new[] { this["c305_Light1"], this["c305_Light2"], this["c305_Light3"] };
        ww.x405Lights = new[] { this["x405_Light1"], this["x405_Light2"], this["x405_Light3"] };
        ww.StandanlageLights = new[] { this["Standanlage_Light1"], this["Standanlage_Light2"], this["Standanlage_Light3"] };
    }

    /// <summary>
    /// The name is registered even if it is taken, and the newer object replaces the old one in the
    /// lookup. The position is set after parenting, so it is relative to the parent.
    /// </summary>
    GameObject Make(string name, GameObject parent, Vector3 localPosition, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = localPosition;
        objects[name] = go;
        return go;
    }

    /// <summary>A visible part: a box of the given size.</summary>
    GameObject Part(string name, GameObject parent, Vector3 localPosition, float size, params Type[] components)
    {
        // Adds a Renderer and a uniform scale. A later localScale, as on ZoomCollider, replaces
        // it.
        GameObject go = Make(name, parent, localPosition, components);
        go.AddComponent<Renderer>();
        go.transform.localScale = Vector3.one * size;
        return go;
    }

    GameObject Ui(string name, GameObject parent, float x, float y, float width, float height, params Type[] components)
    {
        // RectTransform goes first in the component list. The cast below expects the object's
        // transform to be that RectTransform. The given x and y become the local position at z 0,
        // and the width and height become sizeDelta.
        var types = new List<Type> { typeof(RectTransform) };
        types.AddRange(components);
        GameObject go = Make(name, parent, new Vector3(x, y, 0), types.ToArray());
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        return go;
    }

    GameObject MakeButton(string name, GameObject parent, float x, float y, string label, params UnityAction[] onClick)
    {
        // Every button is 260 by 40 with a Text child named after it plus "_Text". The listeners
        // are added in the order given, and this is the order they run in.
        GameObject go = Ui(name, parent, x, y, 260, 40, typeof(Button), typeof(ButtonMouseOver));
        Ui(name + "_Text", go, 0, 0, 260, 40, typeof(Text)).GetComponent<Text>().text = label;
        foreach (UnityAction call in onClick) go.GetComponent<Button>().onClick.AddListener(call);
        return go;
    }

    void Localize(GameObject go, int item)
    {
        // The object joins languageObjects, so it reaches LanguageManager only if this call comes
        // before the array is taken.
        var l = go.AddComponent<LanguageChangeObject>();
        l.LanguageXmlId = item;
        languageObjects.Add(l);
    }

    /// <summary>A model with its main part, an inactive group of explosion parts and two hotspots,
    /// the first on its control panel.</summary>
    void Model(string name, GameObject parent, int firstItem, string secondHotspot)
    {
        // The model's main part is a unit box. Its three explosion parts sit at x -1, 0 and 1, one
        // unit forward, inside a group that starts inactive. The Model component lists its two
        // hotspots in order.
        GameObject model = Make(name, parent, Vector3.zero);
        Part(name + "_Main", model, Vector3.zero, 1);
        GameObject explosion = Make(name + "_Explosion", model, Vector3.zero);
        for (int i = 1; i <= 3; i++) Part(name + "_Part" + i, explosion, new Vector3(i - 2, 0, -1), 0.5f);
        explosion.SetActive(false);
        GameObject container = Make(name + "_Hotspots", model, Vector3.zero);
        model.AddComponent<Model>().arr_hotspots = new[]
        {
            Hotspot(name + "_Hotspot_Control_Panel", container, new Vector3(0.3f, 0.3f, -0.6f), firstItem,
                new Vector3(-0.8f, -0.8f, -3), new Vector3(0, -20, 0), 3),
            Hotspot(name + "_Hotspot_" + secondHotspot, container, new Vector3(-0.3f, -0.3f, -0.6f), firstItem + 1,
                new Vector3(0.5f, 0.5f, -2), new Vector3(10, 30, 0), 2),
        };
    }

    GameObject Hotspot(string name, GameObject container, Vector3 localPosition, int item, Vector3 camPos, Vector3 camRot, float camScale)
    {
        // TapGesture is added when the object is made, before Hotspot. Hotspot.OnEnable subscribes
        // through GetComponent<TapGesture>, so it needs the gesture already there.
        GameObject go = Part(name, container, localPosition, 0.1f, typeof(TapGesture), typeof(OrientToCamera));
        var hotspot = go.AddComponent<Hotspot>();
        hotspot.LanguageXmlId = item;
        hotspot.HotspotCamPos = camPos;
        hotspot.HotspotCamRot = camRot;
        // The scale is uniform. These three values set the pose that Hotspot.setModelTransform
        // tweens the rotation group to.
        hotspot.HotspotCamScale = Vector3.one * camScale;
        Make(name + "_Label", go, Vector3.up, typeof(TextMesh));
        // Registered because Hotspot is a LanguageChangeObject, so its language item follows the
        // chosen language.
        languageObjects.Add(hotspot);
        return go;
    }

    FusstasterPress Pedal(string name, FusstasterPress.ActionType action, float x, FusstasterControl control)
    {
        // The pedal is placed under Standanlage_Main, which must already exist. It carries the
        // press and release gestures its FusstasterPress uses.
        var pedal = Part(name, this["Standanlage_Main"], new Vector3(x, -3, -1), 0.3f, typeof(PressGesture), typeof(ReleaseGesture))
            .AddComponent<FusstasterPress>();
        pedal.action = action;
        pedal.FTControl = control;
        return pedal;
    }
}

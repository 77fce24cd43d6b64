/*
 * Drives the viewer end to end: each test builds a Host on its own temporary copy of the resource
 * folder, feeds it text commands such as click, wait, drag, flick, wheel and tap through Run, and
 * then checks objects found by name in the host's scene. The constructor copies the resources and
 * Dispose deletes the copy. The Host is made by the first Run, or assigned directly when a test
 * needs other start-up settings. Console output is captured for each Run so tests can check what
 * was logged.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps its scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The viewer's jobs, run through the host's scene and commands as a user would.</summary>
public class ViewerTests : IDisposable
{
    /// <summary>
    /// Unique per test class instance, and xUnit builds one instance for each test, so files a test
    /// adds, such as notes.txt or the Screenshots folder, never reach another test.
    /// </summary>
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "viewer-tests-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Null until the first Run creates it or a test assigns one with other start-up options; the
    /// indexer below needs it set.
    /// </summary>
    Host host;

    public ViewerTests()
    {
        // Starts from the test binary's folder and climbs one parent at a time until a folder
        // holding data/resources is found; if none is, GetDirectoryName ends at null and the next
        // Path.Combine throws.
        string resources = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(resources, "data", "resources"))) resources = Path.GetDirectoryName(resources);
        Directory.CreateDirectory(Path.Combine(dataPath, "resources"));
        // Only the files directly in the folder are copied; GetFiles does not recurse, so
        // subfolders are left out.
        foreach (string file in Directory.GetFiles(Path.Combine(resources, "data", "resources")))
            File.Copy(file, Path.Combine(dataPath, "resources", Path.GetFileName(file)));
    }

    /// <summary>
    /// Recursive, so it also removes folders the host wrote into the copy, like Screenshots.
    /// </summary>
    public void Dispose() => Directory.Delete(dataPath, true);

    /// <summary>
    /// Needs host to be set, so each test calls Run or assigns a Host before its first lookup.
    /// </summary>
    GameObject this[string name] => host.scene[name];

    string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            // Made once per test, so later Run calls act on the same scene and keep its state;
            // Run() with no commands only starts the host.
            host ??= new Host(dataPath);
            foreach (string command in commands) host.Execute(command);
        }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>Chooses English, turns the carousel to the model and picks it.</summary>
    void Open(string model)
    {
        Run("click english.xml");
        // c305 needs no turn, being in front when the viewer starts; x405 lies one step back and
        // the Standanlage one step on, and the waits let the turn and the selection finish.
        if (model == "x405") Run("click Button_Previous", "wait 2");
        if (model == "Standanlage") Run("click Button_Next", "wait 2");
        Run("click Button_Select", "wait 2");
    }

    string Text(string name) => this[name].GetComponent<Text>().text;

    /// <summary>
    /// Compares the length of the difference, not each axis: with the default 0.01, a vector off by
    /// 0.008 in two axes differs by about 0.0113 and fails.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
        Assert.True((expected - actual).magnitude <= tolerance, "expected " + expected + ", got " + actual);

    [Fact]
    public void ChoosingALanguageHidesTheSelectionAndTranslatesTheTexts()
    {
        // An empty Run only builds the host, so this checks that start-up logs no exception and
        // shows the language selection.
        Assert.DoesNotContain("Exception", Run());
        Assert.True(this["GUI_Sprachauswahl"].activeSelf);
        Run("click german.xml");
        Assert.False(this["GUI_Sprachauswahl"].activeSelf);
        Assert.Equal("Auswählen", Text("Button_Select_Text"));
        Assert.Equal("c305 Bedienfeld", this["c305_Hotspot_Control_Panel_Label"].GetComponent<TextMesh>().text);
        Assert.Equal("Bedienfeld", this["c305_ControlPanel_Tooltip"].GetComponent<TextMesh>().text);
        Assert.Equal("placeholder.png", this["InfoImage"].GetComponent<RawImage>().texture.name);
    }

    [Fact]
    public void OnlyXmlFilesBecomeLanguageButtons()
    {
        // Not an XML file, so the container must still hold just the two buttons made from the
        // copied .xml files.
        File.WriteAllText(Path.Combine(dataPath, "resources", "notes.txt"), "not a language");
        Run();
        Assert.Equal(2, this["LanguageButtonContainer"].transform.childCount);
        // The button is named after the file and its first child carries the label, the file name
        // without .xml.
        Assert.Equal("english", GameObject.Find("english.xml").transform.GetChild(0).GetComponent<Text>().text);
    }

    [Fact]
    public void TheInspectorSettingsSkipTheSelectionWithGerman()
    {
        // Assigning host directly skips Run's lazy creation; each assignment starts a new scene
        // with one inspector option changed, and both are expected to open in German without the
        // selection.
        host = new Host(dataPath, useStandardLanguageFile: true);
        Assert.False(this["GUI_Sprachauswahl"].activeSelf);
        Assert.Equal("Modellübersicht", Text("Button_Modelluebersicht_Text"));
        host = new Host(dataPath, showLangSelectAtStartup: false);
        Assert.False(this["GUI_Sprachauswahl"].activeSelf);
        // Even when the selection is skipped, the language buttons are still built.
        Assert.Equal(2, this["LanguageButtonContainer"].transform.childCount);
        Assert.Equal("Zurück", Text("Button_ExitHotspot_Text"));
    }

    [Fact]
    public void BrowsingByButtonAndFlickPicksTheFrontModelAndTheOverviewReturns()
    {
        // Next starts a carousel turn, during which the menu is hidden; 1.6 seconds of game time
        // later it is back.
        Run("click english.xml", "click Button_Next");
        Assert.False(this["GUI_changeModel_Menue"].activeSelf);
        Run("wait 1.6");
        Assert.True(this["GUI_changeModel_Menue"].activeSelf);
        // A 300 px flick to the right turns one step like a button; after Next and two flicks the
        // test expects x405 in front.
        Run("flick MenuCamera 300 0", "wait 1.6", "flick MenuCamera 300 0", "wait 1.6", "click Button_Select", "wait 2");
        Assert.True(this["x405"].activeSelf);
        Assert.False(this["c305"].activeSelf || this["Standanlage"].activeSelf || this["MenuCamera"].activeSelf);
        Assert.True(this["Button_Modelluebersicht"].activeSelf && this["x405_Hotspot_Drive"].activeInHierarchy);
        // The picked model is shown at scale 1; back in the overview it stands at 0.8 beside the
        // others.
        Near(Vector3.one, this["x405"].transform.localScale);
        Run("click Button_Modelluebersicht", "wait 1.6");
        Assert.True(this["c305"].activeSelf && this["Standanlage"].activeSelf && this["MenuCamera"].activeSelf);
        Assert.False(this["x405_Hotspot_Drive"].activeSelf || this["Button_Modelluebersicht"].activeSelf);
        Near(Vector3.one * 0.8f, this["x405"].transform.localScale);
    }

    [Fact]
    public void AFlickIsIgnoredWhileTheLanguageScreenIsOpenAndASlowDragIsNoFlick()
    {
        // This flick comes while the language screen is open and must not turn the carousel; the
        // later drag covers the same distance too slowly to count as a flick, so c305 is still in
        // front at Select.
        Run("flick MenuCamera -300 0", "wait 1.6");
        Assert.True(this["GUI_changeModel_Menue"].activeSelf);
        Run("click english.xml", "drag MenuCamera -300 0", "wait 1.6");
        Run("click Button_Select", "wait 2");
        Assert.True(this["c305"].activeSelf);
    }

    [Fact]
    public void AHotspotShowsItsTextsAndFramesTheViewUntilExit()
    {
        Open("c305");
        // 2.1 seconds let the hotspot's framing finish: the group moves to (-0.8, -0.8, -3), turns
        // to 340 degrees about y and grows to 3.
        Run("tap c305_Hotspot_Control_Panel", "wait 2.1");
        Assert.True(this["INFOBOX"].activeSelf && this["Button_ExitHotspot"].activeSelf);
        Assert.False(this["Button_Modelluebersicht"].activeSelf);
        Assert.Equal("c305 control panel", Text("InfoTitle"));
        Assert.Equal("Set the welding time and the power of the c305 here.", Text("InfoText"));
        Transform group = this["RotationGroup"].transform;
        Near(new Vector3(-0.8f, -0.8f, -3), group.position);
        Near(new Vector3(0, 340, 0), group.eulerAngles, 0.1f);
        Near(Vector3.one * 3, group.localScale);

        // With a hotspot open, a drag followed by a tap on the empty surface must leave the
        // framing at 340 degrees, unlike the reset in TappingTheModelWithoutAHotspotResetsTheView.
        Run("drag TouchSurface 100 0", "tap TouchSurface", "wait 2.1");
        Near(new Vector3(0, 340, 0), group.eulerAngles, 0.1f);

        // Switching language while the box is open retranslates the open hotspot's title at once.
        Run("click Button_Language", "click german.xml");
        Assert.Equal("c305 Bedienfeld", Text("InfoTitle"));

        // A second hotspot takes over from the first without an exit; its framing uses scale 2
        // rather than 3.
        Run("tap c305_Hotspot_Wire_Feed", "wait 2.1");
        Assert.Equal("c305 Drahtvorschub", Text("InfoTitle"));
        Assert.False(this["c305_Hotspot_Control_Panel"].GetComponent<Hotspot>().IsActiveHotspot);
        Near(Vector3.one * 2, group.localScale);

        // Exit hides the box and its button at once, the group is home within 2.1 seconds, and the
        // overview button comes back only within a further 0.5 seconds.
        Run("click Button_ExitHotspot");
        Assert.False(this["INFOBOX"].activeSelf || this["Button_ExitHotspot"].activeSelf);
        Run("wait 2.1");
        Near(Vector3.zero, group.position);
        Near(Vector3.one, group.localScale);
        Assert.False(this["Button_Modelluebersicht"].activeSelf);
        Run("wait 0.5");
        Assert.True(this["Button_Modelluebersicht"].activeSelf);
    }

    [Fact]
    public void TappingTheModelWithoutAHotspotResetsTheView()
    {
        Open("c305");
        // Rotates and zooms first so that the reset can be seen: a tap on the surface with no
        // hotspot must bring rotation and scale back within 1.1 seconds.
        Run("drag TouchSurface 100 0", "wheel 1", "tap TouchSurface", "wait 1.1");
        Transform group = this["RotationGroup"].transform;
        Near(Vector3.zero, group.eulerAngles);
        Near(Vector3.one, group.localScale);
    }

    [Fact]
    public void DraggingRotatesTheModels()
    {
        Open("c305");
        Run("drag TouchSurface 100 0");
        // The pan starts past its threshold (the third step of 2 px), so 94 px turn 0.4 degrees each.
        Near(new Vector3(0, 360 - 94 * 0.4f, 0), this["RotationGroup"].transform.eulerAngles, 0.05f);
        Run("drag TouchSurface 0 -100");
        // xUnit's precision argument counts decimal places, so this only asks that the x angle,
        // rounded to one place, is not 0.
        Assert.NotEqual(0, this["RotationGroup"].transform.eulerAngles.x, 1);
    }

    [Fact]
    public void WheelAndPinchZoomWithinTheLimits()
    {
        Open("c305");
        Transform group = this["RotationGroup"].transform;
        Run("wheel 1");
        // One wheel step multiplies the scale by 1.2.
        Near(Vector3.one * 1.2f, group.localScale);
        Run("wheel 5");
        // 1.728 is 1.2 cubed: of the five further steps only two take effect before the upper
        // limit stops the zoom.
        Near(Vector3.one * 1.728f, group.localScale);
        Run("wheel -10");
        // Ten steps down stop at the lower limit, between 0.8 and 0.9.
        Assert.InRange(group.localScale.x, 0.8f, 0.9f);
        Run("wheel -1", "pinch TouchSurface 1.5");
        // A pinch scales the zoom by its factor, so 1.5 lands between 1.3 and 1.34 only from about
        // 0.87 to 0.89, the lower limit reached above; 4 and 0.1 then run into the upper and lower
        // limits.
        Assert.InRange(group.localScale.x, 1.3f, 1.34f);
        Run("pinch TouchSurface 4");
        Assert.InRange(group.localScale.x, 1.8f, 2.0f);
        Run("pinch TouchSurface 0.1");
        Assert.InRange(group.localScale.x, 0.8f, 0.9f);
    }

    [Fact]
    public void TheControlPanelHotspotRaisesTheZoomLimit()
    {
        Open("c305");
        Run("tap c305_Hotspot_Wire_Feed", "wait 2.1", "wheel 3");
        // The wire feed framing leaves the scale at 2; the range 2.39 to 2.6 admits exactly one
        // 1.2 step (2.4), since a second would give 2.88.
        Assert.InRange(this["RotationGroup"].transform.localScale.x, 2f * 1.2f - 0.01f, 2.6f);
        Run("tap c305_Hotspot_Control_Panel", "wait 2.1", "wheel 3");
        // After the control panel hotspot the same three steps reach 3 and stop there.
        Near(Vector3.one * 3, this["RotationGroup"].transform.localScale);
    }

    [Fact]
    public void MiddleMouseDragPansUntilTheModelLeavesTheView()
    {
        Open("c305");
        Transform group = this["RotationGroup"].transform;
        Run("middrag 4 2");
        // The group follows the middle-mouse drag at half its size: 4 by 2 gives (2, 1, 0).
        Near(new Vector3(2, 1, 0), group.position);
        // Space sets the pan back to the origin at once.
        Run("key space");
        Near(Vector3.zero, group.position);
        Run("middrag 40 0");
        // Precision 1 again means one decimal place; the large drag must have moved the group off
        // x = 0.
        Assert.NotEqual(0, group.position.x, 1);
        Run("wait 1.1");
        // The model is out of view after that drag, so within 1.1 seconds the group is brought
        // back to the origin.
        Near(Vector3.zero, group.position);
    }

    [Theory]
    [InlineData("c305", "c305")]
    [InlineData("Standanlage", "x405")] // the Standanlage reuses the x405 parts
    public void ExplosionShowsThePartsAndBackAssemblesTheModel(string model, string parts)
    {
        Open(model);
        // Both buttons hide as soon as the explosion starts, before its 2.5 seconds have run.
        Run("click Button_Explosion");
        Assert.False(this["Button_Explosion"].activeSelf || this["Button_Modelluebersicht"].activeSelf);
        Run("wait 2.5");
        Assert.False(this[model + "_Main"].activeSelf || this[model + "_Hotspots"].activeSelf);
        // For the Standanlage the parts checked are x405's, named by the parts argument.
        Assert.True(this[parts + "_Part3"].activeInHierarchy && this["Button_ExplosionBack"].activeSelf);
        Near(Vector3.one, this[parts + "_Part3"].transform.localScale);
        // Assembling back takes longer; 3.5 seconds must bring the model, its hotspots and the
        // explosion button back at scale 1.
        Run("click Button_ExplosionBack", "wait 3.5");
        Assert.True(this[model + "_Main"].activeSelf && this[model + "_Hotspots"].activeSelf && this["Button_Explosion"].activeSelf);
        Assert.False(this[parts + "_Explosion"].activeSelf || this["Button_ExplosionBack"].activeSelf);
        Near(Vector3.one, this[model + "_Main"].transform.localScale);
    }

    [Fact]
    public void TheC305WeldSwingsTheArmAndScrollsTheTape()
    {
        Open("c305");
        Transform arm = this["c305_TopArm"].transform;
        Quaternion start = arm.localRotation;
        // Starting a weld hides the explosion button and puts Joint1 under the top arm so it
        // swings with it.
        Run("click Button_Weld_c305");
        Assert.False(this["Button_Explosion"].activeSelf);
        Assert.Equal(arm, this["c305_Joint1"].transform.parent);
        Run("wait 2.6");
        // At 2.6 seconds the arm is 3.6 degrees down about x, which Euler angles report as 356.4.
        Near(new Vector3(360 - 3.6f, 0, 0), arm.localRotation.eulerAngles, 0.05f);
        // 18.7 seconds in all end the weld: the explosion button is back, the arm at its start and
        // the strip offset at 15.
        Run("wait 16.1");
        Assert.True(this["Button_Explosion"].activeSelf);
        Near(start.eulerAngles, arm.localRotation.eulerAngles, 0.05f);
        Assert.Equal(15f, this["c305_BottomStrip"].GetComponent<Renderer>().material.mainTextureOffset.x);
        // Stop returns Joint1 to its own parent and the strip offset to 0.
        Run("click Button_WeldStop_c305");
        Assert.Equal(this["c305_Joint1Parent"].transform, this["c305_Joint1"].transform.parent);
        Assert.Equal(0f, this["c305_BottomStrip"].GetComponent<Renderer>().material.mainTextureOffset.x);
    }

    [Fact]
    public void TheX405WeldOpensTheDriveAlongZ()
    {
        Open("x405");
        Transform drive = this["x405_Drive"].transform;
        Vector3 home = new Vector3(-0.655f, -2.222898f, -0.2070229f);
        Run("click Button_Weld_x405", "wait 2.6");
        // After 2.6 seconds the drive has opened 0.3 along local z from its home.
        Near(home + new Vector3(0, 0, 0.3f), drive.localPosition);
        Assert.NotEqual(0f, this["x405_TopStrip"].GetComponent<Renderer>().material.mainTextureOffset.y);
        Run("click Button_WeldStop_x405");
        Near(home, drive.localPosition);
        // A full weld of 18.6 seconds ends with the drive back home and the explosion button shown
        // again.
        Run("click Button_Weld_x405", "wait 18.6");
        Near(home, drive.localPosition);
        Assert.True(this["Button_Explosion"].activeSelf);
    }

    [Fact]
    public void TheStandanlageWeldsLongAndShort()
    {
        Open("Standanlage");
        Transform drive = this["Standanlage_Drive"].transform;
        Run("click Button_Weld_Standanlage", "wait 2.6");
        // The Standanlage drive opens along y instead, 0.3 above its home at -1.385.
        Near(new Vector3(0, -1.385f + 0.3f, 0), drive.localPosition);
        Run("click Button_WeldStop_Standanlage");
        Near(new Vector3(0, -1.385f, 0), drive.localPosition);
        // A short weld scrolls the top strip by 0.25 within 0.8 seconds and keeps the explosion
        // button hidden; by 2.1 seconds it is over, with the offset and the drive back at rest.
        Run("click Button_ShortWeld", "wait 0.8");
        Assert.Equal(0.25f, this["Standanlage_TopStrip"].GetComponent<Renderer>().material.mainTextureOffset.x);
        Assert.False(this["Button_Explosion"].activeSelf);
        Run("wait 1.3");
        Assert.True(this["Button_Explosion"].activeSelf);
        Assert.Equal(0f, this["Standanlage_TopStrip"].GetComponent<Renderer>().material.mainTextureOffset.magnitude);
        Near(new Vector3(0, -1.385f, 0), drive.localPosition);
    }

    [Fact]
    public void ThePedalsMoveTheDriveAndWeld()
    {
        Open("Standanlage");
        Transform drive = this["Standanlage_Drive"].transform, pedal = this["Pedal_Open"].transform;
        // A held pedal sits at y -2.91 and goes back to -3 when released.
        Run("press Pedal_Open", "wait 1");
        Near(new Vector3(-0.5f, -2.91f, -1), pedal.localPosition);
        Run("release Pedal_Open", "wait 0.3");
        Near(new Vector3(-0.5f, -3, -1), pedal.localPosition);
        // A second of Pedal_Open lowers the drive by about 0.3, so it ends between 0.29 and 0.32
        // below home.
        Assert.InRange(drive.localPosition.y, -1.385f - 0.32f, -1.385f - 0.29f);
        float open = drive.localPosition.y;
        Run("press Pedal_Close", "wait 0.5", "release Pedal_Close");
        // Half a second of Pedal_Close raises it by about 0.15, the same 0.3 per second.
        Assert.InRange(drive.localPosition.y, open + 0.14f, open + 0.16f);
        float up = drive.localPosition.y;
        // A press and release of the weld pedal closes the drive to about home within 0.3 seconds;
        // 1.2 seconds later the weld is still running, with the explosion button hidden and the
        // drive back at its height from before.
        Run("press Pedal_Weld", "release Pedal_Weld", "wait 0.3");
        Assert.InRange(drive.localPosition.y, -1.4f, -1.37f);
        Run("wait 1.2");
        Assert.False(this["Button_Explosion"].activeSelf);
        Assert.InRange(drive.localPosition.y, up - 0.02f, up + 0.02f);
        // The on-screen pedal button welds too, and 2.5 seconds finish it.
        Run("click Button_Fusstaster_Weld", "wait 2.5");
        Assert.True(this["Button_Explosion"].activeSelf);
        // Leaving for the overview puts the drive home at once, without a wait.
        Run("click Button_Modelluebersicht");
        Near(new Vector3(0, -1.385f, 0), drive.localPosition);
    }

    [Fact]
    public void TheWaterGuardSliderLightsTheActiveModelsLights()
    {
        Open("x405");
        // The slider value picks the lights: 1 lights Light1, 2 only Light2, 3 Light2 and Light3,
        // 0 none; only the open model's lights are touched, not c305's.
        Run("slider WasserWaechter_Slider 1");
        Assert.True(this["x405_Light1"].activeSelf);
        Assert.False(this["x405_Light2"].activeSelf || this["c305_Light1"].activeSelf);
        Run("slider WasserWaechter_Slider 3");
        Assert.False(this["x405_Light1"].activeSelf);
        Assert.True(this["x405_Light2"].activeSelf && this["x405_Light3"].activeSelf);
        Run("slider WasserWaechter_Slider 2");
        Assert.False(this["x405_Light1"].activeSelf || this["x405_Light3"].activeSelf);
        Assert.True(this["x405_Light2"].activeSelf);
        Run("slider WasserWaechter_Slider 0");
        Assert.False(this["x405_Light1"].activeSelf || this["x405_Light2"].activeSelf || this["x405_Light3"].activeSelf);
    }

    [Fact]
    public void TheEBoxOpensAndCloses()
    {
        Open("x405");
        Run("click Button_EBox_Open", "wait 2.1");
        // Opening moves the lid 100 along z from 0.5 and the boards from 0.4 to 2.4; Close puts
        // both back with no wait.
        Near(new Vector3(0, 0.3f, 100.5f), this["x405_EBox_Lid"].transform.localPosition);
        Near(new Vector3(0, 0, 2.4f), this["x405_EBox_Boards"].transform.localPosition);
        Run("click Button_EBox_Close");
        Near(new Vector3(0, 0.3f, 0.5f), this["x405_EBox_Lid"].transform.localPosition);
        Near(new Vector3(0, 0, 0.4f), this["x405_EBox_Boards"].transform.localPosition);
    }

    [Fact]
    public void AScreenshotIsWrittenWithTheUiHidden()
    {
        Open("c305");
        Run("click Button_Screenshot");
        // The canvas hidden for the picture must be shown again by the time the command returns.
        Assert.True(this["Canvas"].activeSelf);
        string[] shots = Directory.GetFiles(Path.Combine(dataPath, "Screenshots"), "Screenshot_*.png");
        Assert.Single(shots);
        Assert.Equal(0x89, File.ReadAllBytes(shots[0])[0]);
    }

    [Fact]
    public void TheInfoBoxVideoPlaysAndPauses()
    {
        Open("c305");
        // The first click plays the hotspot's video, the second pauses it; the same MovieTexture
        // is read both times.
        Run("tap c305_Hotspot_Control_Panel", "click Button_PlayVideo");
        var movie = (MovieTexture)this["InfoVideo"].GetComponent<RawImage>().texture;
        Assert.True(movie.isPlaying);
        Run("click Button_PlayVideo");
        Assert.False(movie.isPlaying);
    }

    [Fact]
    public void MouseOverHighlightsShowsTooltipsAndTheInfoBoxDrags()
    {
        // Only the console output is checked here, so the button's enter handler is expected to
        // log this line.
        Assert.Contains("Auswahl button onpointerenter", Run("click english.xml", "hover Button_Select"));
        Open("c305");
        // Hovering the explosion button recolours its text, and show prints text and colour;
        // hovering a 3D part then returns that text to white and shows the part's tooltip, and
        // hover with no name hides it.
        Assert.Contains("text \"Exploded view\" color RGBA(0.031, 0.255, 0.224, 1.000)", Run("hover Button_Explosion", "show Button_Explosion"));
        Run("hover c305_ControlPanel");
        Assert.Equal(Color.white, this["Button_Explosion_Text"].GetComponent<Text>().color);
        Assert.True(this["c305_ControlPanel_Tooltip"].activeSelf);
        Run("hover");
        Assert.False(this["c305_ControlPanel_Tooltip"].activeSelf);

        Run("tap c305_Hotspot_Control_Panel", "drag InfoDragHandle 100 50");
        // Dragging the handle by (100, 50) moves the box from (960, 540) to (1060, 590); while it
        // drags, the screen blocker is on and rotation is off.
        Near(new Vector3(1060, 590, 0), this["INFOBOX"].transform.position);
        Assert.True(this["ScreenBlocker"].activeSelf);
        Assert.False(this["TouchSurface"].GetComponent<DragRotateObject>().rotationAllowed);
        Run("drag InfoDragHandle 5000 0", "hover TouchSurface");
        // A 5000 px drag is clamped so the box stops 660 right of 960; hovering the touch surface
        // afterwards turns the blocker off and allows rotation again.
        Near(new Vector3(960 + 660, 590, 0), this["INFOBOX"].transform.position);
        Assert.False(this["ScreenBlocker"].activeSelf);
        Assert.True(this["TouchSurface"].GetComponent<DragRotateObject>().rotationAllowed);
    }

    [Fact]
    public void TheSceneHelpersHideTheActionsInTheCarouselFaceTheCameraSlideTheDisplayAndSeeTheUnderside()
    {
        Run("click english.xml");
        Assert.False(this["GUI_Actions"].activeSelf);
        // Selecting logs nothing containing Visible; the later drag that tilts the view to the
        // underside does.
        Assert.DoesNotContain("Visible", Run("click Button_Select", "wait 2"));
        Assert.True(this["GUI_Actions"].activeSelf);
        // The display's texture offset is already set when the model opens.
        Assert.Equal(new Vector2(0.5f, 0.25f), this["c305_Display"].GetComponent<Renderer>().material.mainTextureOffset);
        Assert.Contains("Visible", Run("drag TouchSurface 50 -300", "wait 0.1"));
        // The hotspot has turned to face the camera, 180 degrees about y.
        Near(new Vector3(0, 180, 0), this["c305_Hotspot_Wire_Feed"].transform.eulerAngles, 0.1f);
    }

    [Fact]
    public void ToggleAndBackgroundButtonsSwapWhatIsShown()
    {
        Open("x405");
        Run("click Button_ToggleModels", "click Button_Background");
        // Each button is clicked once: x405 swaps variant A for B and the background is hidden.
        Assert.False(this["x405_Variant_A"].activeSelf || this["Background"].activeSelf);
        Assert.True(this["x405_Variant_B"].activeSelf);
    }

    [Fact]
    public void TheHostReportsWhatItCannotDoAndEscapeQuits()
    {
        // Each bad command is reported on the console instead of throwing, and show prints a UI
        // object's position.
        string output = Run("jump", "click Nothing Here", "drag TouchSurface x 1", "show Button_Select");
        Assert.Contains("unknown command: jump", output);
        Assert.Contains("no live object named Nothing Here", output);
        Assert.Contains("not a number: x", output);
        Assert.Contains("Button_Select_Text pos (960.00, 140.00, 0.00)", output);
        Assert.False(Application.quitRequested);
        Run("key escape");
        Assert.True(Application.quitRequested);
    }
}

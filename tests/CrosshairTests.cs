/*
 * xUnit tests that load the mod, call EntityPlayerLocal.guiDrawCrosshair, and check what the stubs
 * recorded in GUI.Drawn. Every test and helper changes shared static state: GUI, Event.current,
 * Screen, the options and ItemAction.ShowDistanceDebugInfo. Reset therefore puts that state back
 * before each test and before each hidden case. Draw clears the record before each call, so an
 * assertion sees one frame only. Expected positions assume the 1920x1080 screen that Reset sets,
 * whose default crosshair point is (960, 540).
 */
using System;
using UnityEngine;
using Xunit;

public class CrosshairTests
{
    /// <summary>
    /// A static constructor runs once, before the class is first used, so InitMod is called a
    /// single time for all these tests.
    /// </summary>
    static CrosshairTests()
    {
        new TeldaLin.TeldaLin_Init().InitMod(new Mod());
    }

    /// <summary>
    /// xUnit creates a new instance for every test, so this constructor resets the shared statics
    /// before each one.
    /// </summary>
    public CrosshairTests()
    {
        Reset();
    }

    private static void Reset()
    {
        GUI.Drawn.Clear();
        GUI.color = Color.white;
        Event.current.type = EventType.Repaint;
        Screen.width = 1920;
        Screen.height = 1080;
        ZALRELINOptions.VideoOptions.ShowCrosshair = true;
        // Pure red lets a drawing in the options colour be told apart from the others by its red
        // channel alone.
        ZALRELINOptions.VideoOptions.CrosshairColor = new Color(1f, 0f, 0f, 1f);
        ItemAction.ShowDistanceDebugInfo = false;
    }

    private static EntityPlayerLocal Player(ItemClass.EnumCrosshairType crosshairType)
    {
        EntityPlayerLocal player = new EntityPlayerLocal();
        player.inventory.holdingItem.CrosshairType = crosshairType;
        return player;
    }

    /// <summary>
    /// Clearing first keeps drawings from earlier calls out of the next assertion.
    /// </summary>
    private static void Draw(EntityPlayerLocal player, NGuiWdwInGameHUD hud)
    {
        GUI.Drawn.Clear();
        player.guiDrawCrosshair(hud, false);
    }

    private static void AssertColor(float r, float g, float b, float a, Color color)
    {
        Assert.Equal(new[] { r, g, b, a }, new[] { color.r, color.g, color.b, color.a });
    }

    [Fact]
    public void LoadingTurnsOffStackTracesAndReplacesTheGameCrosshair()
    {
        // Application answers ScriptOnly for a log type never set, so None here means loading the
        // mod called SetStackTraceLogType for both Log and Warning.
        Assert.Equal(StackTraceLogType.None, Application.GetStackTraceLogType(LogType.Log));
        Assert.Equal(StackTraceLogType.None, Application.GetStackTraceLogType(LogType.Warning));

        // The stub body of guiDrawCrosshair always adds the HUD texture, so an empty record shows
        // that this call did not run that body.
        Draw(Player(ItemClass.EnumCrosshairType.None), new NGuiWdwInGameHUD());

        Assert.Empty(GUI.Drawn);
    }

    [Fact]
    public void WeaponCrosshairGapFollowsSpreadAccuracyAndFieldOfView()
    {
        EntityPlayerLocal player = Player(ItemClass.EnumCrosshairType.Crosshair);
        player.inventory.holdingItemData.itemValue.passiveEffects[PassiveEffects.SpreadVertical] = 2f;
        player.inventory.holdingItemData.itemValue.passiveEffects[PassiveEffects.SpreadHorizontal] = 3f;
        ((ItemActionRanged.ItemActionDataRanged)player.inventory.holdingItemData.actionData[0]).lastAccuracy = 0.5f;
        player.cameraTransform.GetComponent<Camera>().fieldOfView = 65f;
        player.weaponCrossHairAlpha = 0.5f;

        Draw(player, new NGuiWdwInGameHUD());

        // Twelve drawings are expected: four lines in the options colour (red channel 1) and eight
        // others with red channel 0.
        Assert.Equal(12, GUI.Drawn.Count);
        Assert.Equal(8, GUI.Drawn.FindAll(drawing => drawing.color.r == 0f).Count);
        Drawing[] lines = GUI.Drawn.FindAll(drawing => drawing.color.r == 1f).ToArray();
        // Measured from the centre (960, 540), the four lines start at x offsets +15, 0, -15 and 0
        // and at y offsets 0, -22.5, 0 and +22.5, in that order.
        Assert.Equal(new[] { 975f, 960f, 945f, 960f }, Array.ConvertAll(lines, line => line.start.x));
        Assert.Equal(new[] { 540f, 517.5f, 540f, 562.5f }, Array.ConvertAll(lines, line => line.start.y));
        AssertColor(1f, 0f, 0f, 0.5f, lines[0].color);
        // The weaponCrossHairAlpha of 0.5 is expected as the alpha of all twelve drawings.
        Assert.All(GUI.Drawn, drawing => Assert.Equal(0.5f, drawing.color.a));

        // Aiming hides the Crosshair type. The debug flag, and then the CrosshairOnAiming type,
        // are each expected to bring back all twelve drawings.
        player.AimingGun = true;
        Draw(player, new NGuiWdwInGameHUD());
        Assert.Empty(GUI.Drawn);

        ItemAction.ShowDistanceDebugInfo = true;
        Draw(player, new NGuiWdwInGameHUD());
        Assert.Equal(12, GUI.Drawn.Count);

        ItemAction.ShowDistanceDebugInfo = false;
        player.inventory.holdingItem.CrosshairType = ItemClass.EnumCrosshairType.CrosshairOnAiming;
        Draw(player, new NGuiWdwInGameHUD());
        Assert.Equal(12, GUI.Drawn.Count);
    }

    [Fact]
    public void PlusDrawsTheHudCrosshairCentredInTheOptionsColour()
    {
        EntityPlayerLocal player = Player(ItemClass.EnumCrosshairType.Plus);
        player.crosshairPosition2D = new Vector2(100f, 200f);
        NGuiWdwInGameHUD hud = new NGuiWdwInGameHUD();
        hud.crosshairAlpha = 0.25f;

        Draw(player, hud);

        Drawing drawing = Assert.Single(GUI.Drawn);
        Assert.Same(hud.CrosshairTexture, drawing.texture);
        // Expected x is 100 - 32/2 = 84 and expected y is 1080 - 200 - 32/2 = 864, so the expected
        // y counts crosshairPosition2D.y up from the bottom of the screen.
        Assert.Equal(new Rect(84f, 864f, 32f, 32f), drawing.rect);
        // The colour is the options red, with the HUD's crosshairAlpha of 0.25 as its alpha.
        AssertColor(1f, 0f, 0f, 0.25f, drawing.color);
    }

    [Theory]
    [InlineData(ItemClass.EnumCrosshairType.Damage, "CrosshairDamage")]
    [InlineData(ItemClass.EnumCrosshairType.Upgrade, "CrosshairUpgrade")]
    [InlineData(ItemClass.EnumCrosshairType.Repair, "CrosshairRepair")]
    [InlineData(ItemClass.EnumCrosshairType.PowerSource, "CrosshairPowerSource")]
    [InlineData(ItemClass.EnumCrosshairType.Heal, "CrosshairRepair")]
    [InlineData(ItemClass.EnumCrosshairType.PowerItem, "CrosshairPowerItem")]
    public void ActionIconsAreDrawnCentredAndFadedByTheBackgroundOpacity(ItemClass.EnumCrosshairType crosshairType, string texture)
    {
        EntityPlayerLocal player = Player(crosshairType);
        // GUI.color is given alpha 0.5 here, yet the first icon is still expected at alpha 1.
        GUI.color = new Color(1f, 1f, 1f, 0.5f);

        Draw(player, new NGuiWdwInGameHUD());

        Drawing drawing = Assert.Single(GUI.Drawn);
        Assert.Equal(texture, drawing.texture.name);
        // Each 44x44 icon is centred on (960, 540): 960 - 22 = 938 and 540 - 22 = 518.
        Assert.Equal(new Rect(938f, 518f, 44f, 44f), drawing.rect);
        Assert.Equal(1f, drawing.color.a);

        // Halving BackgroundGlobalOpacity is expected to bring the alpha to 0.25, while GUI.color
        // still holds alpha 0.5.
        player.PlayerUI.xui.BackgroundGlobalOpacity = 0.5f;
        Draw(player, new NGuiWdwInGameHUD());
        Assert.Equal(0.25f, GUI.Drawn[0].color.a);
    }

    [Fact]
    public void NothingIsDrawnWhenTheCrosshairIsHidden()
    {
        // Each case hides the crosshair through one condition: the HUD flag, a Layout event, a
        // dead player, a player attached to an entity, an open modal window, or the options flag
        // for both the Plus and Crosshair types.
        AssertHidden(ItemClass.EnumCrosshairType.Plus, false, (player, hud) => hud.showCrosshair = false);
        AssertHidden(ItemClass.EnumCrosshairType.Plus, false, (player, hud) => Event.current.type = EventType.Layout);
        AssertHidden(ItemClass.EnumCrosshairType.Plus, false, (player, hud) => player.Health = 0);
        AssertHidden(ItemClass.EnumCrosshairType.Plus, false, (player, hud) => player.AttachedToEntity = new Entity());
        AssertHidden(ItemClass.EnumCrosshairType.Plus, true, (player, hud) => { });
        AssertHidden(ItemClass.EnumCrosshairType.Plus, false, (player, hud) => ZALRELINOptions.VideoOptions.ShowCrosshair = false);
        AssertHidden(ItemClass.EnumCrosshairType.Crosshair, false, (player, hud) => ZALRELINOptions.VideoOptions.ShowCrosshair = false);
    }

    private static void AssertHidden(ItemClass.EnumCrosshairType crosshairType, bool bModalWindowOpen, Action<EntityPlayerLocal, NGuiWdwInGameHUD> hide)
    {
        // Reset runs for each case because earlier hide actions leave static state changed, such
        // as Event.current.type and ShowCrosshair.
        Reset();
        EntityPlayerLocal player = Player(crosshairType);
        NGuiWdwInGameHUD hud = new NGuiWdwInGameHUD();
        hide(player, hud);

        player.guiDrawCrosshair(hud, bModalWindowOpen);

        Assert.Empty(GUI.Drawn);
    }
}

/*
 * Replaces how the local player's crosshair is drawn by installing a Harmony prefix at mod load.
 * The prefix returns false on every path, so the game's own guiDrawCrosshair never runs. It reads
 * the crosshair type of the held item and draws one of three things: a tinted plus texture, a
 * four-arm line crosshair sized by weapon spread and outlined in black, or a 44-pixel action icon.
 * Colour and visibility come from ZALRELINOptions.VideoOptions. The drawing happens only on
 * Repaint GUI events.
 */
using HarmonyLib;

using System.Reflection;

using UnityEngine;

public class TeldaLin
{
    /// <summary>
    /// Mod entry point through IModApi; InitMod installs every patch in this assembly.
    /// </summary>
    public class TeldaLin_Init : IModApi
    {
        public void InitMod(Mod _modInstance)
        {
            Log.Out(" Loading Patch: " + GetType().ToString());
            // Stops Unity from attaching stack traces to Log and Warning messages, so those
            // entries stay one line each.
            Application.SetStackTraceLogType(LogType.Log, StackTraceLogType.None);
            Application.SetStackTraceLogType(LogType.Warning, StackTraceLogType.None);

            // The Harmony id is this type's full name, and PatchAll applies each [HarmonyPatch]
            // class in the executing assembly, including the nested patch below.
            var harmony = new Harmony(GetType().ToString());
            harmony.PatchAll(Assembly.GetExecutingAssembly());
        }
    }

    /// <summary>
    /// Ignores its argument and returns 1, so wherever it is used the result is full opacity. It
    /// feeds the line-crosshair alpha and the icon alpha when background opacity is full.
    /// </summary>
    private static float CrosshairAlpha(NGuiWdwInGameHUD _guiInGame)
    {
        return 1f;
    }

    [HarmonyPatch(typeof(EntityPlayerLocal))]
    [HarmonyPatch("guiDrawCrosshair")]
    [HarmonyPatch(new System.Type[] { typeof(NGuiWdwInGameHUD), typeof(bool) })]
    public class PatchEntityPlayerLocalguiDrawCrosshair
    {
        // Harmony fills __instance and the original arguments by name, and the triple-underscore
        // parameters by reference from the player's nguiWindowManager and playerUI fields.
        // Returning false skips the original method.
        private static bool Prefix(EntityPlayerLocal __instance, NGuiWdwInGameHUD _guiInGame, bool bModalWindowOpen,
            ref NGUIWindowManager ___nguiWindowManager,
            ref LocalPlayerUI ___playerUI)
        {
            if (!_guiInGame.showCrosshair)
            {
                return false;
            }
            // OnGUI-style drawing is called for layout and input events too; drawing only on
            // Repaint avoids drawing more than once per frame.
            if (Event.current.type != EventType.Repaint)
            {
                return false;
            }
            if (__instance.IsDead())
            {
                return false;
            }
            if (__instance.AttachedToEntity != null)
            {
                return false;
            }

            // The held item picks the crosshair type from its current item data, and that type
            // chooses the branch below.
            ItemClass.EnumCrosshairType crosshairType = __instance.inventory.holdingItem.GetCrosshairType(__instance.inventory.holdingItemData);
            if (!bModalWindowOpen && __instance.inventory != null)
            {
                Vector2 crosshairPosition2D = __instance.GetCrosshairPosition2D();
                // Flips y against the screen height so the point can be used in GUI rects, whose y
                // axis runs down from the top edge.
                crosshairPosition2D.y = Screen.height - crosshairPosition2D.y;
                if (crosshairType == ItemClass.EnumCrosshairType.Plus)
                {
                    if (!ZALRELINOptions.VideoOptions.ShowCrosshair)
                    {
                        return false;
                    }

                    if (Event.current.type == EventType.Repaint)
                    {
                        Color color = ZALRELINOptions.VideoOptions.CrosshairColor;
                        // This alpha comes from the HUD's crosshairAlpha field, not from the
                        // CrosshairAlpha helper.
                        GUI.color = new Color(color.r, color.g, color.b, _guiInGame.crosshairAlpha);
                        // Centres the texture on the crosshair point. A 32x32 texture at (960,
                        // 540) gives the rect (944, 524, 32, 32).
                        GUI.DrawTexture(new Rect(crosshairPosition2D.x - _guiInGame.CrosshairTexture.width / 2, crosshairPosition2D.y - _guiInGame.CrosshairTexture.height / 2, _guiInGame.CrosshairTexture.width, _guiInGame.CrosshairTexture.height), _guiInGame.CrosshairTexture);
                        GUI.color = color;
                        return false;
                    }
                }
                else if (crosshairType == ItemClass.EnumCrosshairType.Crosshair || crosshairType == ItemClass.EnumCrosshairType.CrosshairOnAiming)
                {
                    if (!ZALRELINOptions.VideoOptions.ShowCrosshair)
                    {
                        return false;
                    }

                    // Draws unless the type is Crosshair while the player is aiming, so
                    // CrosshairOnAiming still draws when aiming. ShowDistanceDebugInfo forces
                    // drawing in every case.
                    if (!(crosshairType == ItemClass.EnumCrosshairType.Crosshair && __instance.AimingGun) || ItemAction.ShowDistanceDebugInfo)
                    {
                        Vector2 crosshairOpenArea = __instance.GetCrosshairOpenArea();
                        // Spread goes through EffectManager, with 90 passed as the base value, so
                        // passive effects on the item and player change it.
                        float verticalSpread = EffectManager.GetValue(PassiveEffects.SpreadVertical, __instance.inventory.holdingItemData.itemValue, 90f, __instance, null, default(FastTags), true, true, true, true, 1, true);
                        verticalSpread *= 0.5f;
                        verticalSpread *= (__instance.inventory.holdingItemData.actionData[0] as ItemActionRanged.ItemActionDataRanged).lastAccuracy;
                        // Turns the spread into pixels with the factor round(Screen.width /
                        // fieldOfView). For example, at a width of 1920 and fov 60 the factor is
                        // 32, so a spread of 4 with lastAccuracy 1 gives 4 × 0.5 × 1 × 32 = 64 px.
                        verticalSpread *= Mathf.RoundToInt(Screen.width / __instance.cameraTransform.GetComponent<Camera>().fieldOfView);

                        float horizontalSpread = EffectManager.GetValue(PassiveEffects.SpreadHorizontal, __instance.inventory.holdingItemData.itemValue, 90f, __instance, null, default(FastTags), true, true, true, true, 1, true);
                        horizontalSpread *= 0.5f;
                        horizontalSpread *= (__instance.inventory.holdingItemData.actionData[0] as ItemActionRanged.ItemActionDataRanged).lastAccuracy;
                        horizontalSpread *= Mathf.RoundToInt(Screen.width / __instance.cameraTransform.GetComponent<Camera>().fieldOfView);

                        int centerX = (int)crosshairPosition2D.x;
                        int centerY = (int)crosshairPosition2D.y;
                        // Each arm is 18 px long and starts at the spread distance. With centerX
                        // 960 and verticalSpread 64, the right arm runs from x 1024 to 1042.
                        int lineLength = 18;
                        Color edgeColor = Color.black;
                        Color lineColor = ZALRELINOptions.VideoOptions.CrosshairColor; //準星颜色
                        // Both colours take the same alpha, 1 × weaponCrossHairAlpha, so the
                        // outline fades together with the coloured arms.
                        edgeColor.a = CrosshairAlpha(_guiInGame) * __instance.weaponCrossHairAlpha;
                        lineColor.a = CrosshairAlpha(_guiInGame) * __instance.weaponCrossHairAlpha;

                        //黑边四个
                        GUIUtils.DrawLine(new Vector2(centerX - verticalSpread, centerY + 1f), new Vector2(centerX - (verticalSpread + lineLength), centerY + 1f), edgeColor);
                        GUIUtils.DrawLine(new Vector2(centerX + verticalSpread, centerY + 1f), new Vector2(centerX + verticalSpread + lineLength, centerY + 1f), edgeColor);
                        GUIUtils.DrawLine(new Vector2(centerX + 1f, centerY - horizontalSpread), new Vector2(centerX + 1f, centerY - (horizontalSpread + lineLength)), edgeColor);
                        GUIUtils.DrawLine(new Vector2(centerX + 1f, centerY + horizontalSpread), new Vector2(centerX + 1f, centerY + horizontalSpread + lineLength), edgeColor);
                        //中間四条
                        GUIUtils.DrawLine(new Vector2(centerX + verticalSpread, centerY), new Vector2(centerX + verticalSpread + lineLength, centerY), lineColor);
                        GUIUtils.DrawLine(new Vector2(centerX, centerY - horizontalSpread), new Vector2(centerX, centerY - (horizontalSpread + lineLength)), lineColor);
                        GUIUtils.DrawLine(new Vector2(centerX - verticalSpread, centerY), new Vector2(centerX - (verticalSpread + lineLength), centerY), lineColor);
                        GUIUtils.DrawLine(new Vector2(centerX, centerY + horizontalSpread), new Vector2(centerX, centerY + horizontalSpread + lineLength), lineColor);
                        //黑边四个
                        GUIUtils.DrawLine(new Vector2(centerX - verticalSpread, centerY - 1f), new Vector2(centerX - (verticalSpread + lineLength), centerY - 1f), edgeColor);
                        GUIUtils.DrawLine(new Vector2(centerX + verticalSpread, centerY - 1f), new Vector2(centerX + verticalSpread + lineLength, centerY - 1f), edgeColor);
                        GUIUtils.DrawLine(new Vector2(centerX - 1f, centerY - horizontalSpread), new Vector2(centerX - 1f, centerY - (horizontalSpread + lineLength)), edgeColor);
                        GUIUtils.DrawLine(new Vector2(centerX - 1f, centerY + horizontalSpread), new Vector2(centerX - 1f, centerY + horizontalSpread + lineLength), edgeColor);
                        return false;
                    }
                }
                else if (crosshairType == ItemClass.EnumCrosshairType.Damage)
                {
                    if (Event.current.type == EventType.Repaint)
                    {
                        Color color = GUI.color;
                        // When global background opacity is below 1, the icon alpha is the current
                        // GUI alpha scaled by that opacity (for example 1 × 0.5 = 0.5). Otherwise
                        // it is the helper's value of 1.
                        if (___playerUI.xui.BackgroundGlobalOpacity < 1f)
                        {
                            GUI.color = new Color(color.r, color.g, color.b, color.a * ___playerUI.xui.BackgroundGlobalOpacity);
                        }
                        else
                        {
                            GUI.color = new Color(color.r, color.g, color.b, CrosshairAlpha(_guiInGame));
                        }

                        // The action icon is a fixed 44x44 square centred on the crosshair point,
                        // offset by 22 on each axis.
                        GUI.DrawTexture(new Rect(crosshairPosition2D.x - 22f, crosshairPosition2D.y - 22f, 44f, 44f), _guiInGame.CrosshairDamage);
                        // Puts back the GUI colour saved before tinting, so GUI drawing that
                        // follows is not tinted.
                        GUI.color = color;
                        return false;
                    }
                }
                else if (crosshairType == ItemClass.EnumCrosshairType.Upgrade)
                {
                    if (Event.current.type == EventType.Repaint)
                    {
                        Color color = GUI.color;
                        if (___playerUI.xui.BackgroundGlobalOpacity < 1f)
                        {
                            GUI.color = new Color(color.r, color.g, color.b, color.a * ___playerUI.xui.BackgroundGlobalOpacity);
                        }
                        else
                        {
                            GUI.color = new Color(color.r, color.g, color.b, CrosshairAlpha(_guiInGame));
                        }

                        GUI.DrawTexture(new Rect(crosshairPosition2D.x - 22f, crosshairPosition2D.y - 22f, 44f, 44f), _guiInGame.CrosshairUpgrade);
                        GUI.color = color;
                        return false;
                    }
                }
                else if (crosshairType == ItemClass.EnumCrosshairType.Repair)
                {
                    if (Event.current.type == EventType.Repaint)
                    {
                        Color color = GUI.color;
                        if (___playerUI.xui.BackgroundGlobalOpacity < 1f)
                        {
                            GUI.color = new Color(color.r, color.g, color.b, color.a * ___playerUI.xui.BackgroundGlobalOpacity);
                        }
                        else
                        {
                            GUI.color = new Color(color.r, color.g, color.b, CrosshairAlpha(_guiInGame));
                        }

                        GUI.DrawTexture(new Rect(crosshairPosition2D.x - 22f, crosshairPosition2D.y - 22f, 44f, 44f), _guiInGame.CrosshairRepair);
                        GUI.color = color;
                        return false;
                    }
                }
                else if (crosshairType == ItemClass.EnumCrosshairType.PowerSource)
                {
                    if (Event.current.type == EventType.Repaint)
                    {
                        Color color = GUI.color;
                        if (___playerUI.xui.BackgroundGlobalOpacity < 1f)
                        {
                            GUI.color = new Color(color.r, color.g, color.b, color.a * ___playerUI.xui.BackgroundGlobalOpacity);
                        }
                        else
                        {
                            GUI.color = new Color(color.r, color.g, color.b, CrosshairAlpha(_guiInGame));
                        }

                        GUI.DrawTexture(new Rect(crosshairPosition2D.x - 22f, crosshairPosition2D.y - 22f, 44f, 44f), _guiInGame.CrosshairPowerSource);
                        // This branch has no return of its own. It falls through to the return
                        // false after the type checks, with the same outcome.
                        GUI.color = color;
                    }
                }
                else if (crosshairType == ItemClass.EnumCrosshairType.Heal)
                {
                    if (Event.current.type == EventType.Repaint)
                    {
                        Color color = GUI.color;
                        if (___playerUI.xui.BackgroundGlobalOpacity < 1f)
                        {
                            GUI.color = new Color(color.r, color.g, color.b, color.a * ___playerUI.xui.BackgroundGlobalOpacity);
                        }
                        else
                        {
                            GUI.color = new Color(color.r, color.g, color.b, CrosshairAlpha(_guiInGame));
                        }

                        GUI.DrawTexture(new Rect(crosshairPosition2D.x - 22f, crosshairPosition2D.y - 22f, 44f, 44f), _guiInGame.CrosshairRepair);
                        GUI.color = color;
                        return false;
                    }
                }
                else if (crosshairType == ItemClass.EnumCrosshairType.PowerItem)
                {
                    if (Event.current.type == EventType.Repaint)
                    {
                        Color color = GUI.color;
                        if (___playerUI.xui.BackgroundGlobalOpacity < 1f)
                        {
                            GUI.color = new Color(color.r, color.g, color.b, color.a * ___playerUI.xui.BackgroundGlobalOpacity);
                        }
                        else
                        {
                            GUI.color = new Color(color.r, color.g, color.b, CrosshairAlpha(_guiInGame));
                        }

                        GUI.DrawTexture(new Rect(crosshairPosition2D.x - 22f, crosshairPosition2D.y - 22f, 44f, 44f), _guiInGame.CrosshairPowerItem);
                        GUI.color = color;
                        return false;
                    }
                }
                else
                {
                    // Crosshair types not listed above draw nothing.
                    return false;
                }
                return false;
            }
            // Reached when a modal window is open or the inventory is null. Nothing is drawn, and
            // the original method is still skipped.
            return false;
        }
    }

}

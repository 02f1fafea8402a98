// Stand-in for the game's own classes in its Assembly-CSharp that the mod calls; the game's Assembly-CSharp replaces it there.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public interface IModApi
{
    void InitMod(Mod _modInstance);
}

public class Mod
{
}

public static class Log
{
    public static void Out(string _s)
    {
        Console.WriteLine(_s);
    }
}

public static class GUIUtils
{
    public static void DrawLine(Vector2 _start, Vector2 _end, Color _color)
    {
        GUI.Drawn.Add(new Drawing { start = _start, end = _end, color = _color });
    }
}

public enum PassiveEffects
{
    SpreadVertical,
    SpreadHorizontal
}

public struct FastTags
{
}

public class ItemValue
{
    public Dictionary<PassiveEffects, float> passiveEffects = new Dictionary<PassiveEffects, float>();
}

public static class EffectManager
{
    public static float GetValue(PassiveEffects _passiveEffect, ItemValue _originalItemValue, float _originalValue, Entity _entity, object _recipe, FastTags _tags,
        bool _calcEquipment, bool _calcHoldingItem, bool _calcProgression, bool _calcBuffs, int _craftingTier, bool _useMods)
    {
        float value;
        return _originalItemValue != null && _originalItemValue.passiveEffects.TryGetValue(_passiveEffect, out value) ? value : _originalValue;
    }
}

public class ItemClass
{
    public enum EnumCrosshairType
    {
        None,
        Plus,
        Crosshair,
        CrosshairOnAiming,
        Damage,
        Upgrade,
        Repair,
        PowerSource,
        Heal,
        PowerItem
    }

    public EnumCrosshairType CrosshairType;

    public EnumCrosshairType GetCrosshairType(ItemInventoryData _holdingData)
    {
        return CrosshairType;
    }
}

public class ItemActionData
{
}

public class ItemAction
{
    public static bool ShowDistanceDebugInfo;
}

public class ItemActionRanged : ItemAction
{
    public class ItemActionDataRanged : ItemActionData
    {
        public float lastAccuracy;
    }
}

public class ItemInventoryData
{
    public ItemValue itemValue = new ItemValue();
    public List<ItemActionData> actionData = new List<ItemActionData> { new ItemActionRanged.ItemActionDataRanged() };
}

public class Inventory
{
    public ItemClass holdingItem = new ItemClass();
    public ItemInventoryData holdingItemData = new ItemInventoryData();
}

public class NGuiWdwInGameHUD
{
    public bool showCrosshair = true;
    public float crosshairAlpha = 1f;
    public Texture2D CrosshairTexture = new Texture2D(32, 32) { name = "CrosshairTexture" };
    public Texture2D CrosshairDamage = new Texture2D(44, 44) { name = "CrosshairDamage" };
    public Texture2D CrosshairUpgrade = new Texture2D(44, 44) { name = "CrosshairUpgrade" };
    public Texture2D CrosshairRepair = new Texture2D(44, 44) { name = "CrosshairRepair" };
    public Texture2D CrosshairPowerSource = new Texture2D(44, 44) { name = "CrosshairPowerSource" };
    public Texture2D CrosshairPowerItem = new Texture2D(44, 44) { name = "CrosshairPowerItem" };
}

public class NGUIWindowManager
{
}

public class XUi
{
    public float BackgroundGlobalOpacity = 1f;
}

public class LocalPlayerUI
{
    public XUi xui = new XUi();
}

public class Entity
{
}

public class EntityPlayerLocal : Entity
{
    private NGUIWindowManager nguiWindowManager = new NGUIWindowManager();
    private LocalPlayerUI playerUI = new LocalPlayerUI();
    public Inventory inventory = new Inventory();
    public Entity AttachedToEntity;
    public int Health = 100;
    public bool AimingGun;
    public float weaponCrossHairAlpha = 1f;
    public Transform cameraTransform = new Transform { components = { new Camera() } };
    public Vector2? crosshairPosition2D;

    public LocalPlayerUI PlayerUI
    {
        get { return playerUI; }
    }

    public bool IsDead()
    {
        return Health <= 0;
    }

    public Vector2 GetCrosshairPosition2D()
    {
        return crosshairPosition2D ?? new Vector2(Screen.width / 2f, Screen.height / 2f);
    }

    public Vector2 GetCrosshairOpenArea()
    {
        return new Vector2(0f, 0f);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void guiDrawCrosshair(NGuiWdwInGameHUD _guiInGame, bool bModalWindowOpen)
    {
        Vector2 crosshairPosition2D = GetCrosshairPosition2D();
        GUI.DrawTexture(new Rect(crosshairPosition2D.x - _guiInGame.CrosshairTexture.width / 2, crosshairPosition2D.y - _guiInGame.CrosshairTexture.height / 2, _guiInGame.CrosshairTexture.width, _guiInGame.CrosshairTexture.height), _guiInGame.CrosshairTexture);
    }
}

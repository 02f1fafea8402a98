/*
 * Runs the mod outside the game: every IModApi type in the assembly holding TeldaLin is created
 * and given a new Mod. Then, for each crosshair type named on the command line (or for every type
 * when there are no arguments), a fresh player draws its crosshair and the drawings recorded in
 * GUI.Drawn are printed.
 */
using System;
using UnityEngine;

public class Program
{
    public static void Main(string[] args)
    {
        foreach (Type type in typeof(TeldaLin).Assembly.GetTypes())
        {
            if (typeof(IModApi).IsAssignableFrom(type))
            {
                ((IModApi)Activator.CreateInstance(type)).InitMod(new Mod());
            }
        }

        // Enum.Parse below throws ArgumentException for an argument that matches none of these
        // names.
        string[] crosshairTypes = args.Length > 0 ? args : Enum.GetNames(typeof(ItemClass.EnumCrosshairType));
        foreach (string crosshairType in crosshairTypes)
        {
            EntityPlayerLocal player = new EntityPlayerLocal();
            player.inventory.holdingItem.CrosshairType = (ItemClass.EnumCrosshairType)Enum.Parse(typeof(ItemClass.EnumCrosshairType), crosshairType);
            Event.current.type = EventType.Repaint;
            GUI.Drawn.Clear();
            player.guiDrawCrosshair(new NGuiWdwInGameHUD(), false);

            Console.WriteLine(crosshairType + ":");
            foreach (Drawing drawing in GUI.Drawn)
            {
                Console.WriteLine("    " + drawing);
            }
        }
    }
}

/*
 * Does the engine's part for the game on the stand-in in stubs/: registers the scenes that Scenes
 * builds, loads scene 0 "Menu" and runs the frame loop, then plays a short session of level 1 by the
 * calls that the scene's buttons make, printing what the screen shows at each step.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Run(1);
        MenuLvl menu = UnityEngine.Object.FindObjectOfType<MenuLvl>();
        Console.WriteLine("Menu: level 2 " + (menu.lvl2b.interactable ? "open" : "locked") + ", level 3 " + (menu.lvl3b.interactable ? "open" : "locked"));

        menu.LoadTo(1);
        Engine.Run(1);
        Show("Level 1 opened");
        Loader<Manager>.Instance.PlayButtonPressed();
        Engine.Run(1);
        Show("Play pressed");
        Loader<RandomSpawn>.Instance.spawn();
        Engine.Run(1);
        Show("Gear placed");
        GameObject gear = UnityEngine.Object.FindObjectOfType<MovementObjects>().gameObject;
        Drag(gear, GameObject.FindWithTag("GearsSide").transform.position);
        Show("Gear dragged onto a slot (" + gear.tag + ")");
        for (int frame = 0; frame < 3000 && !Scenes.PlayButton.gameObject.activeSelf; frame++)
        {
            Engine.Step();
        }
        Show("Wave over");
    }

    // Presses the left button over the gear, drags it so that the mouse is over the point, and lets go.
    public static void Drag(GameObject gear, Vector3 to)
    {
        Input.mousePosition = new Vector3(gear.transform.position.x * 100f, gear.transform.position.y * 100f, 0f);
        Input.mouseHeld = true;
        Engine.Run(1);
        // MovementObjects keeps the gear 50 pixels left of the mouse.
        Input.mousePosition = new Vector3(to.x * 100f + 50f, to.y * 100f, 0f);
        Engine.Run(1);
        Input.mouseHeld = false;
        Engine.Run(1);
    }

    private static void Show(string step)
    {
        Manager manager = Loader<Manager>.Instance;
        string button = Scenes.PlayButton.gameObject.activeSelf ? "\"" + Scenes.PlayLabel.text + "\"" : "hidden";
        Console.WriteLine(step + ": button " + button + ", " + Scenes.WaveLabel.text + ", HP " + Scenes.HpLabel.text
            + ", money " + manager.TotalMoneyLabel.text + ", gear price " + manager.PriceTwr.text
            + ", kills " + manager.TotalKilled + ", progress " + manager.prog.fillAmount.ToString("0.00"));
    }
}

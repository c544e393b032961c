using System;
using UnityEngine;
using Zalmera;

namespace Example
{
    // The start: builds the house, loads it, plays a player's gesture (take the cup, drag it into
    // Mom's hand, let go) and prints what the game did.
    public static class Program
    {
        public static int Main()
        {
            House house = new House().Load();
            Console.WriteLine("Loaded: room " + house.Screens.SelectedScene + ", stars " + house.Game.StarsColected + ", hearts " + house.Game.HeartsCollected);

            house.Drag(house.Cup, house.Mom.RightHand.container.transform.position);
            EngineHost.Run(1f);

            Transform holder = house.Cup.transform.parent;
            Console.WriteLine("The cup is in: " + (holder == null ? "the room" : holder.name + " of " + holder.parent.name));
            Console.WriteLine("Saved: " + PlayerPrefs.GetString("SAVE").Length + " characters of progress in " + Application.persistentDataPath);
            Console.WriteLine(EngineHost.Errors.Count == 0 ? "No errors." : EngineHost.Errors.Count + " errors.");
            return EngineHost.Errors.Count == 0 && holder == house.Mom.RightHand.container.transform ? 0 : 1;
        }
    }
}

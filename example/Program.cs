// Starts the world map scene as Unity would: N levels passed, one frame to start it, then a click a step through the dialog shown.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using MelsaVo;

// Accepts exactly one integer from 0 to 200, the number of levels a profile holds; anything else
// prints the usage line and exits with code 1.
if (args.Length != 1 || !int.TryParse(args[0], out int passed) || passed < 0 || passed > 200)
{
    Console.WriteLine("usage: dotnet run --project example -- N   (N: how many levels are passed, 0 to 200)");
    return 1;
}
WorldInit map = MapScene.Build();
// Must follow Build, which sets ProfilesController.Instance, and must come before the first frame.
// That frame runs Start on every enabled behaviour of active objects, which can then read the
// passed levels.
MapScene.PassLevels(passed);
Engine.Frame(0.1f);

foreach (MapScore world in map._world)
{
    Console.WriteLine($"World {world._world + 1}: {world._score} stars{(world._defeated.activeSelf ? ", defeated" : "")}, bonuses lit: "
        + Lit(new[] { 30, 60, 90, 120 }, world._firstBonus, world._secondBonus, world._thirdBonus, world._fourthBonus));
}
Boss boss = map._boss;
Console.WriteLine($"Boss: {boss._score} stars{(boss._defeated.activeSelf ? ", defeated" : "")}, bonuses lit: "
    + Lit(new[] { 150, 300, 450, 600 }, boss._firstBonus, boss._secondBonus, boss._thirdBonus, boss._fourthBonus));
Console.WriteLine("Map scrollbar: " + map._scrollbar.value);

DialogsController dialogs = DialogsController.Instance;
Console.WriteLine("Dialog shown: " + (dialogs.DialogIsActive() ? dialogs.CurrentPage.Key : "none"));
while (dialogs.DialogIsActive())
{
    Console.WriteLine("  " + dialogs.DialogText.text);
    // Frames pass until the controller accepts clicks; Click then makes GetMouseButtonUp(0) true
    // for the single frame that runs next.
    while (!dialogs.IsClickAvailable)
    {
        Engine.Frame(0.1f);
    }
    Engine.Click();
    Engine.Frame(0.1f);
}
// One more frame runs after the dialog closes, before the card states are read.
Engine.Frame(0.1f);
string[] opened = map._world.Where(w => w._card.activeSelf).Select(w => "world " + (w._world + 1)).Concat(boss._card.activeSelf ? new[] { "boss" } : new string[0]).ToArray();
Console.WriteLine("Card rewards opened: " + (opened.Length > 0 ? string.Join(", ", opened) : "none"));
return 0;

static string Lit(int[] stars, params GameObject[] bonuses)
{
    // Pairs each star threshold with the bonus at the same index and keeps those whose Image is
    // white. If the first two are white this gives "30 60"; if none is white it gives "none".
    string lit = string.Join(" ", stars.Where((_, i) => bonuses[i].GetComponent<Image>().color == Color.white));
    return lit == "" ? "none" : lit;
}

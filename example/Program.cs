using UnityEngine;

// Starts the game's scene and passes it the player's input, a line each, until the game quits or
// the input ends (which closes the app as well).
GameScene scene = GameScene.Start();
string line;
while (Engine.running && (line = System.Console.ReadLine()) != null)
    scene.Execute(line);
if (Engine.running)
    Engine.Quit();

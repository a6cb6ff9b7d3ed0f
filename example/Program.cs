// Plays Unity's part for one scene, as the engine would: makes the scene's objects, runs frames, then loads
// a second scene. It runs against the engine stand-in in stubs/UnityEngine.
using System;
using CR;
using UnityEngine;
using UnityEngine.SceneManagement;

var mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
mainCamera.AddComponent<Camera>();
new GameObject("ModelLoader").AddComponent<ModelLoader>();
var billboard = new GameObject("Billboard").AddComponent<LookAtCamera>();
billboard.transform.position = new Vector3(3, 1, 5);
for (var id = 1; id <= 2; id++)
{
    new GameObject("Seat " + id).AddComponent<Seat>().id = id;
}
var kept = new GameObject("Kept");
kept.AddComponent<DontDestroyOnLoad>();
var dropped = new GameObject("Dropped");

for (var frame = 0; frame < 60; frame++)
{
    Host.RunFrame(1f / 60);
}
Console.WriteLine("Seats in " + SceneManager.GetActiveScene().name + ": " + string.Join(", ", SeatManager.Instance.GetSceneSeat(SceneManager.GetActiveScene())));
Console.WriteLine("LookAtCamera forward: " + billboard.transform.forward);

SceneManager.LoadScene("Second");
Host.RunFrame(1f / 60);
Console.WriteLine($"After loading {SceneManager.GetActiveScene().name}: Kept alive {kept != null}, Dropped alive {dropped != null}");

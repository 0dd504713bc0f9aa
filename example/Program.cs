// Plays the host's part: lays out the scene that the scripts expect, as blank boxes, then runs one frame
// for each line of standard input. The words on a line are the keys held in that frame; `points` also
// calls EventScript.CreatePoints, which the scene would hook up.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

var events = Level.Build();
string line;
while ((line = Console.ReadLine()) != null)
{
    var keys = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (keys.Contains("points"))
    {
        events.CreatePoints();
    }
    Scene.Frame(keys);
    var player = GameObject.Find("Player").transform;
    var others = Scene.objects.Where(g => g.tag == "Danger" || g.tag == "Point").Select(g => $" {g.tag} {Show(g.transform.position)}");
    Console.WriteLine($"player {Show(player.position)} scale {Show(player.localScale)} | {GameObject.Find("Main Camera").GetComponent<Text>().text}"
        + $" | GameOver {GeneralScript.GameOver} Win {GeneralScript.Win} |" + string.Concat(others));
}

static string Show(Vector3 v) => $"({v.x:0.00}, {v.y:0.00})";

public static class Level
{
    /// <summary>Puts the camera, the player, the hazard spawner and a shuriken into the scene.</summary>
    public static EventScript Build()
    {
        var camera = Scene.Add(new GameObject("Main Camera"));
        var view = camera.AddComponent<Camera>();
        view.orthographicSize = 10;
        view.aspect = 4f / 3;
        var general = camera.AddComponent<GeneralScript>();
        general.paleBlue = Column(4, 4).transform;
        general.midBlue = Column(3, 5).transform;
        general.darkBlue = Column(3, 3).transform;
        general.scoreText = camera.AddComponent<Text>();

        var player = Scene.Add(Box("Player", "Player", 1.8f, 1.8f, false));
        player.AddComponent<Rigidbody>();
        player.AddComponent<PlayerScript>();

        // Clones appear at the spawner for a frame before their Start moves them, so it stands off the play area.
        var spawner = Scene.Add(new GameObject("Spawner"));
        spawner.transform.position = new Vector3(0, 100, 0);
        var events = spawner.AddComponent<EventScript>();
        events.Enemy1 = Box("Wall", "Danger", 1, 1, true);
        var wall = events.Enemy1.AddComponent<ScaleWallScript>();
        wall.speed = 0.2f;
        wall.yScale = 0.12f;
        events.PointGroup = Box("PointGroup", "Point", 1, 1, true);
        events.PointGroup.AddComponent<PointGroupScript>();
        events.PointGroup.AddComponent<PointScript>();

        Scene.Add(Box("Shuriken", "Danger", 1, 1, true)).AddComponent<ShurikenScript>();
        return events;
    }

    static GameObject Column(float width, float height)
    {
        var column = Box("Column", "Platform", width, height, false);
        column.AddComponent<ColumnScript>();
        return column;
    }

    static GameObject Box(string name, string tag, float width, float height, bool trigger)
    {
        var box = new GameObject(name) { tag = tag };
        box.transform.localScale = new Vector3(width, height, 1);
        box.AddComponent<BoxCollider>().isTrigger = trigger;
        return box;
    }
}

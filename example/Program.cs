// The start: what the editor's Play button does, with the scene built in code.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Runs one of two headless scenes, chosen by the first argument. With "fire" it builds a cannon
// scene with both sliders set from the arguments, fires once and prints where the ball stopped and
// the score. Otherwise it builds as many brain-linked cannons as the second argument says, each
// with its own ball, plays them and prints the game time and the shot count.
if (args[0] == "fire")
{
    var target = new GameObject().transform;
    target.position = new Vector3(5, 0, 5);
    var ball = Editor.Make<Rigidbody>();
    ball.drag = 1;
    var sliderX = Editor.Make<Slider>();
    sliderX.value = float.Parse(args[1]);
    var sliderY = Editor.Make<Slider>();
    sliderY.value = float.Parse(args[2]);
    var score = Editor.Make<TextMeshProUGUI>();
    // Make takes name and value pairs and sets each named private field by reflection.
    var cannon = Editor.Make<GameCannon>("ball", ball.gameObject, "target", target, "powerSliderX1", sliderX, "powerSliderY1", sliderY, "scoreText", score);
    // The first frame of Play calls each behaviour's Start, so the cannon is set up before Fire.
    Editor.Play(0.1f);
    cannon.Fire();
    Editor.Play(10);
    var p = ball.transform.position;
    Console.WriteLine($"ball at ({p.x:F2}, {p.y:F2}, {p.z:F2}), score {score.text}");
}
else
{
    var brain = Editor.Make<Brain>("timeScale", float.Parse(args[2]));
    var target = new GameObject().transform;
    for (int i = 0; i < int.Parse(args[1]); i++)
    {
        var ball = Editor.Make<Rigidbody>();
        ball.drag = 15;
        Editor.Make<CannonBehavior>("ball", ball.gameObject, "target", target, "brain", brain);
    }
    Editor.Play(10);
    // Time.time grows by 0.02 every frame, so this shows game time, not the ten real seconds given
    // to Play.
    Console.WriteLine($"game time {Time.time:F1} s, shots kept {brain.valuesX.Count}");
}

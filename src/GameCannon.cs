/*
 * Reads two sliders into launch forces each frame and fires the ball on request. After firing, it
 * shows a distance-based score every frame, while a coroutine keeps animating one slider's width.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class GameCannon : MonoBehaviour
{
    [SerializeField]
    private GameObject ball;
    [SerializeField]
    private Transform target;
    [SerializeField]
    private Slider powerSliderX1;
    [SerializeField]
    private Slider powerSliderY1;
    private float forceValueX;
    private float forceValueZ;
    private bool fired;
    [SerializeField]
    private TextMeshProUGUI scoreText;
    private int score;

    void Start()
    {
        StartCoroutine(SetPower());
    }

    void Update()
    {
        // The Y slider drives the X force and the X slider drives the Z force.
        forceValueX = (powerSliderY1.value * 10);
        forceValueZ = (powerSliderX1.value * 10);
        if (fired)
        {
            // The score is 1000 divided by the distance, truncated. For example, 4 units gives
            // 250.
            score = (int)(1/Vector3.Distance(ball.GetComponent<Transform>().position,target.GetComponent<Transform>().position) * 1000);
            scoreText.text = score.ToString();
            Debug.Log(score);
        }
    }

    public void Fire()
    {

        ball.GetComponent<Rigidbody>().AddForce(new Vector3(forceValueX, 0, forceValueZ), ForceMode.Impulse);
        fired = true;
            
    }

    IEnumerator SetPower()
    {
        // Each 0.001-second wait lasts at least one frame, so this first loop is a pause of about
        // 100 frames.
        for (int i = 0; i < 100; i++)
        {
            yield return new WaitForSeconds(0.001f);
        }
        // The x scale steps from 0 at i = 100 up to 0.99 at i = 1.
        for (int i = 100; i > 0; i--)
        {
            powerSliderX1.GetComponent<Transform>().localScale = new Vector3((1 - (i / 100f)), 1, 1);
            yield return new WaitForSeconds(0.001f);
        }
        // Restarting the coroutine repeats the pause-and-grow cycle with no end.
        StartCoroutine(SetPower());
    }
}

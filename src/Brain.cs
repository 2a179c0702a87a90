/*
 * Sets the global time scale once at startup and holds shared force lists that cannons fill with
 * successful shots.
 */
using System.Collections.Generic;
using UnityEngine;

public class Brain : MonoBehaviour
{
    [SerializeField]
    [Range(1, 20)]
    private float timeScale = 1;
    public List<float> valuesX = new();
    public List<float> valuesZ = new();

    void Start()
    {
        Time.timeScale = timeScale;
    }

    void Update()
    {
        
    }
}

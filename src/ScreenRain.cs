/*
 * Holds Inspector settings for screen raindrops: sprite choices, x and y bounds, a frequency, a
 * rain object and two RectTransform lists, allrains and userains.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScreenRain : MonoBehaviour
{

    public Sprite[] Raindrops;

    public float Max_x;
    public float Min_x;
    public float Max_y;
    public float Min_y;

    public float frequence;

    public GameObject rain;

    public List<RectTransform> allrains = new List<RectTransform>();
    public List<RectTransform> userains = new List<RectTransform>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


}

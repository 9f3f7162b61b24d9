/*
 * Counts seconds since Start and writes them each frame to the Text on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeCounter : MonoBehaviour
{
    private string preTimeText = "Time : ";

    private Text timeText;
    private float time = 0;

    void Start()
    {
        timeText = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        timeText.text = preTimeText + time.ToString();
    }
}

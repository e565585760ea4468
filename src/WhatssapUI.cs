/*
 * Shows chat messages one after another on a timer. Start hides all of them, and each showTime
 * counts from the previous reveal.
 */
using UnityEngine;

[System.Serializable]
public class WhatssapMessage
{
    public RectTransform message;
    public RectTransform tip; 
    /// <summary>
    /// A delay after the previous reveal, not a total time: values 1 and 2 show the first message
    /// at 1 s and the second at 3 s.
    /// </summary>
    public float showTime = 0.0f;
}

public class WhatssapUI : MonoBehaviour
{
    public WhatssapMessage[] messages;

    /// <summary>
    /// Index of the next message to reveal.
    /// </summary>
    private int c_message;
    private float counter;

    // Start is called before the first frame update
    void Start()
    {
        DesactivateAll();
    }

    // Update is called once per frame
    void Update()
    {
        counter += Time.deltaTime;

        if(counter >= messages[c_message].showTime)
        {
            messages[c_message].message.gameObject.SetActive(true);

            if (messages[c_message].tip != null)
                messages[c_message].tip.gameObject.SetActive(true);

            // Resetting here makes the next message's showTime count from this reveal.
            counter = 0.0f;

            // Stops at the last message, which is then shown again every time its showTime passes.
            if (c_message < messages.Length - 1)
                c_message++;
        }
    }

    private void DesactivateAll()
    {
        for (int i = 0; i < messages.Length; i++)
        {
            messages[i].message.gameObject.SetActive(false);

            if (messages[i].tip != null)
                messages[i].tip.gameObject.SetActive(false);
        }
    }
}

/*
 * Publishes the most recently awakened instance in a static field, so other code can pass a size
 * to the MyAdaptive component or fire the configured NGUI event delegates.
 */
using UnityEngine;
using System.Collections.Generic;

public class  AboutAdaptive : MonoBehaviour  {


    public static AboutAdaptive aboutAdaptive;
    public MyAdaptive madaptive;
    public List<EventDelegate> padaptiveDelegate = new List<EventDelegate>();



    void Awake()
    {
        aboutAdaptive = this;
    }

    public void setMadaptive(float size)
    {
        madaptive.adaptive(size);
    }

    public void setpAdaptive() {
        if (padaptiveDelegate.Count != 0) {
            EventDelegate.Execute(padaptiveDelegate);
        }
    }

}

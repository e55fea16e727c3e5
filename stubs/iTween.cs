// Stand-in for iTween, which no registry serves: Hash, and MoveTo, which moves the object to "position" once "delay"
// seconds of game time have passed.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public Vector3 position;
    public float delay;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.position = (Vector3)args["position"];
        tween.delay = (float)args["delay"];
    }

    void Update()
    {
        delay -= Time.deltaTime;
        if (delay <= 0)
        {
            transform.position = position;
            Destroy(this);
        }
    }
}

// Small replacement for the iTween tweening library, written from its callers: MoveTo and FadeTo,
// linear only. Each tween is a component on its target, so the frame loop advances it.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear
    }

    Hashtable args;
    Vector3 start;
    float startAlpha, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    // Moves to the "x", "y" and "z" given over "time" seconds; axes not given keep theirs.
    public static void MoveTo(GameObject target, Hashtable args) => target.AddComponent<iTween>().args = args;

    // Takes the Renderer's alpha to "alpha" over "time" seconds.
    public static void FadeTo(GameObject target, Hashtable args) => target.AddComponent<iTween>().args = args;

    void Start()
    {
        start = transform.position;
        startAlpha = GetComponent<Renderer>()?.alpha ?? 0f;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = Math.Min(1f, elapsed / Convert.ToSingle(args["time"]));
        Vector3 now = transform.position;
        transform.position = new Vector3(Along("x", start.x, now.x, t), Along("y", start.y, now.y, t), Along("z", start.z, now.z, t));
        if (args.ContainsKey("alpha"))
        {
            GetComponent<Renderer>().alpha = Along("alpha", startAlpha, 0f, t);
        }
        if (t >= 1f)
        {
            Destroy(this);
        }
    }

    float Along(string key, float from, float otherwise, float t) => args.ContainsKey(key) ? from + (Convert.ToSingle(args[key]) - from) * t : otherwise;
}

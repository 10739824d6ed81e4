// Stand-in for iTween, a tween script that no registry serves: it moves and scales at once, with no
// tween over time.
using System.Collections;
using UnityEngine;

public class iTween
{
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (var i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    // Only the "x" and "y" targets it is given.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        var p = target.transform.position;
        target.transform.position = new Vector3(args["x"] is float x ? x : p.x, args["y"] is float y ? y : p.y, p.z);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time) => target.transform.localScale = scale;
}

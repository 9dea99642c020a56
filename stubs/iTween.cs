// Stand-in for the iTween tweening plug-in: Hash builds the argument table; the tweens only animate,
// which is the renderer's part, so here they change nothing.
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum LoopType { loop }

    public enum EaseType { easeInOutBounce, easeOutBack, easeOutBounce, easeInOutExpo }

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { }
    public static void MoveFrom(GameObject target, Hashtable args) { }
    public static void RotateTo(GameObject target, Hashtable args) { }
    public static void ScaleTo(GameObject target, Hashtable args) { }
    public static void ScaleFrom(GameObject target, Hashtable args) { }
    public static void PunchScale(GameObject target, Hashtable args) { }
}

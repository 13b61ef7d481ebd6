// Stand-in of the iTween plug-in: MoveTo moves an object to the "x", "y" or "z" given, at "speed"
// units a second, frame by frame by game time.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 target;
    float speed;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        var position = target.transform.position;
        tween.target = new Vector3(Get(args, "x", position.x), Get(args, "y", position.y), Get(args, "z", position.z));
        tween.speed = Get(args, "speed", 1f);
    }

    static float Get(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : otherwise;

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (transform.position.Equals(target)) Destroy(this);
    }
}

/*
 * Shared movement helpers: turning about the z axis toward a point, pushing along the local right
 * axis, and finding the nearest Enemy-tagged object. Fighter mode is detected only by the loaded
 * scene's name.
 */
using UnityEngine;
 
public class Movable : MonoBehaviour {
 
	public float speed;
 
    public bool IsFighterMode()
    {
        return (Application.loadedLevelName == "BattleFighter");
    }

    /// <summary>
    /// Each call moves the rotation a fraction Time.deltaTime*3 of the way to the target heading,
    /// so it only converges when called every frame. The overload below takes that rate as time.
    /// </summary>
    public void RotateToPoint(Vector3 target)
    {
        Vector3 vectorToTarget = target - transform.position;
        // Heading in degrees measured from +x, so a target straight above gives 90 and local right
        // acts as the nose.
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
        transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * 3);
    }

    public void RotateToPoint(Vector3 target, float time)
    {
        Vector3 vectorToTarget = target - transform.position;
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
        transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * time);
    }

    public void ThrustForward()
    {
        rigidbody2D.AddForce(transform.right * speed);
    }

    public GameObject FindClosestEnemy()
    {
        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag("Enemy");
        // Starts from the first Enemy found. Any object at equal or shorter distance replaces it,
        // so ties go to the later one in the array, and with no Enemy the result is null.
        GameObject closest = GameObject.FindGameObjectWithTag("Enemy");
        if (gos.Length > 0)
        {
            float distance = calculateDistance(this.gameObject, GameObject.FindGameObjectWithTag("Enemy"));
            foreach (GameObject go in gos)
            {
                if (calculateDistance(this.gameObject, go) <= distance)
                {
                    closest = go;
                    distance = calculateDistance(this.gameObject, go);
                }
            }
        }
        return closest;
    }

    private float calculateDistance(GameObject origin, GameObject target)
    {
        if (origin && target)
        {
            return Vector3.Distance(origin.transform.position, target.transform.position);
        }
        // A missing object counts as distance 0.
        return 0;
    }
}

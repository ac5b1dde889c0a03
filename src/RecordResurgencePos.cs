/*
 * Keeps a respawn pose for its object that trails the live position by one sampling interval.
 * Start seeds the pose with the spawn position and rotation. After each span of more than ten
 * seconds, Update takes a sample and, from the second sample on, moves the previous sample into
 * ResurgencePos and ResurgenceAngle. For example, with samples at about 10 s and 20 s, the 10 s
 * pose stays current until the 30 s sample.
 */
using UnityEngine;

public class RecordResurgencePos : MonoBehaviour
{
    float timer = 0f;

    private Vector3 resurgencePos;

    public Vector3 ResurgencePos
    {
        get { return resurgencePos; }
    }

    private Vector3 resurgenceAngle;

    public Vector3 ResurgenceAngle
    {
        get { return resurgenceAngle; }
    }

    private Vector3 lastRecordPos;
    private Vector3 lastRecordAngle;

    private bool isFirstRecord;

	// Use this for initialization
	void Start ()
    {
        resurgencePos = gameObject.transform.position;
        resurgenceAngle = gameObject.transform.eulerAngles;
        isFirstRecord = true;
    }
	
	// Update is called once per frame
	void Update ()
    {
        timer += Time.deltaTime;
        if (timer > 10f)
        {
            if (isFirstRecord)
            {
                lastRecordPos = this.transform.position;
                // Only yaw is kept, so a respawn is upright even if the object was tilted when
                // sampled; the seed from Start keeps all three angles.
                lastRecordAngle = new Vector3(0f, this.transform.eulerAngles.y, 0f);
                isFirstRecord = false;
            }
            else
            {
                resurgencePos = lastRecordPos;
                resurgenceAngle = lastRecordAngle;

                lastRecordPos = this.transform.position;
                lastRecordAngle = new Vector3(0f, this.transform.eulerAngles.y, 0f);
            }
            timer = 0f;
        }
    }
}

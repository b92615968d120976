/*
 * Moves the object back and forth between two serialized local-space points, taking MoveTime
 * seconds per leg, once isMove is set. Update adds frame time to NowTime, flips direction at the
 * end of each leg, and sets the position by straight-line interpolation along the current leg.
 */
using UnityEngine;

public class MoveBox : MonoBehaviour
{
    [SerializeField]
    public float StartPointX;
    [SerializeField]
    public float StartPointY;
    [SerializeField]
    public float StartPointZ;
    [SerializeField]
    public float EndPointX;
    [SerializeField]
    public float EndPointY;
    [SerializeField]
    public float EndPointZ;
    [SerializeField]
    public float MoveTime;
    [SerializeField]
    public bool isMove;


    /// <summary>
    /// Sign of the current leg: 1 means start to end and -1 means end to start. Start sets it to 1,
    /// so the first leg runs from the start point.
    /// </summary>
    int direction;
    /// <summary>
    /// Seconds spent on the current leg, kept in the range from 0 up to MoveTime.
    /// </summary>
    float NowTime;

    // Use this for initialization
    void Start()
    {
        direction = 1;
        NowTime = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (isMove)
        {
            //시간 총합 계산
            NowTime += Time.deltaTime;
            if (NowTime >= MoveTime) //목표지점에 도달할때 혹은 출발점에 도착할때
            {
                direction *= -1;
                // Subtracting MoveTime rather than zeroing carries any overshoot into the next
                // leg. For example, with MoveTime 2, a NowTime of 2.1 becomes 0.1 on the reversed
                // leg.
                NowTime -= MoveTime;
            }

            if (direction > 0) //출발점에서 도착지점으로
            {
                // For example, with StartPointX 0, EndPointX 10, MoveTime 2 and NowTime 0.5, x is
                // 10 * 0.5 / 2 + 0 = 2.5.
                Vector3 NowPos = new Vector3((EndPointX - StartPointX) * NowTime / MoveTime + StartPointX
                                            , (EndPointY - StartPointY) * NowTime / MoveTime + StartPointY
                                            , (EndPointZ - StartPointZ) * NowTime / MoveTime + StartPointZ);
                transform.localPosition = NowPos;
            }
            else
            {
                Vector3 NowPos = new Vector3((StartPointX - EndPointX) * NowTime / MoveTime + EndPointX
                                            , (StartPointY - EndPointY) * NowTime / MoveTime + EndPointY
                                            , (StartPointZ - EndPointZ) * NowTime / MoveTime + EndPointZ);
                transform.localPosition = NowPos;
            }
        }
    }

    private void setMove()
    {
        // Turns on the motion handled in Update.
        isMove = true;
    }
}

/*
 * Moves and turns its own transform toward a target over time. MoveTo waits fDelayTime seconds in
 * a coroutine. After that, Update steps the local position and local Euler angles each frame at
 * fixed speeds and calls the callback once both arrive. Waitting instead does nothing until its
 * delay elapses, then snaps the world position and angles to the target. Target angles are kept in
 * -180 to 180 form through MathTool, so they compare directly with the current angles.
 */
using UnityEngine;
using System.Collections;
using Tools;

public class MoveTool : MonoBehaviour
{
    private bool m_bIsMoving = false;
    private float m_fMoveSpeed = 15f;
    private bool m_bIsRotation = false;
    private float m_fRotationSpeed = 20f;
    private bool m_bIsWaiting = false;

    private Transform m_CurTrans;

    private Vector3 m_vMovePos = Vector3.zero;
    private Vector3 m_vMoveAngle = Vector3.zero;

    private Transform m_Trans = null;
    private float m_fDeleyTime = 0f;
    private float m_fCurTime = 0f;
    private System.Action m_CallBack = null;
    private Vector3 vRotation = Vector3.zero;


    public MoveTool()
    {
    }
    void Awake()
    {
        m_Trans = transform;
    }

    public void MoveTo(Vector3 vPos, Vector3 vAngle, float MoveSpeed = 15f, float RotationSpeed = 20f, float fDelayTime = 2f, System.Action CallBack = null)
    {
        m_fMoveSpeed = MoveSpeed;
        m_fRotationSpeed = RotationSpeed;

        m_vMovePos = vPos;
        // Converted here so that DoRotation, which converts the current angles the same way,
        // compares values in the same range.
        m_vMoveAngle = MathTool.Do360To180(vAngle);
        m_CallBack = CallBack;
        m_fDeleyTime = fDelayTime;
        StartCoroutine(EnterMoveToState());
    }

    public void Waitting(Vector3 vPos, Vector3 vAngle, float fDelay, System.Action CallBack = null)
    {
        m_vMovePos = vPos;
        m_vMoveAngle = MathTool.Do360To180(vAngle);
        m_fDeleyTime = fDelay;
        m_fCurTime = 0f;
        m_CallBack = CallBack;
        m_bIsWaiting = true;
    }


    void Update()
    {
        float DeltaTime = Time.deltaTime;
        if (m_bIsMoving || m_bIsRotation)
        {
            SimulateMoveToState(DeltaTime);
        }
        if (m_bIsWaiting)
        {
            SimulateWaitState(DeltaTime);
        }
    }

    IEnumerator EnterMoveToState()
    {
        yield return new WaitForSeconds(m_fDeleyTime);
        m_bIsMoving = true;
        m_bIsRotation = true;
    }

    void SimulateMoveToState(float fDeltaTime)
    {
        DoMove(fDeltaTime);
        DoRotation(fDeltaTime);
        // Both flags are clear on the frame the last axis or the position arrives, so the callback
        // runs once; later frames skip this method.
        if (!m_bIsMoving && !m_bIsRotation)
        {
            if (m_CallBack != null)
            {
                m_CallBack();
            }
        }
    }

    void SimulateWaitState(float fDeltaTime)
    {
        // Time accumulates only while waiting. With a 2 second delay, the snap happens on the
        // frame after the accumulated time reaches 2.
        if (m_fCurTime >= m_fDeleyTime)
        {
            m_Trans.position = m_vMovePos;
            m_Trans.eulerAngles = m_vMoveAngle;
            m_bIsWaiting = false;
            if (m_CallBack != null)
            {
                m_CallBack();
            }
        }else{
            m_fCurTime += fDeltaTime;
        }
    }

    void DoMove(float DeltaTime)
    {
        if (m_bIsMoving)
        {
            float fMoveDis = m_fMoveSpeed * DeltaTime;
            // Snaps when the remaining distance fits within this frame's step, so the move never
            // overshoots. For example, 15 units per second at 0.02 seconds gives a step of 0.3.
            if (Vector3.Distance(m_Trans.localPosition, m_vMovePos) <= fMoveDis)
            {
                m_Trans.localPosition = m_vMovePos;
                m_bIsMoving = false;
            }
            else
            {
                Vector3 vDirForward = (m_vMovePos - m_Trans.localPosition).normalized;
                m_Trans.localPosition += vDirForward * fMoveDis;
            }
        }
    }

    void DoRotation(float DetaTime)
    {
        if (m_bIsRotation)
        {
            float fRotationAngle = DetaTime * m_fRotationSpeed;
            int iCount = 0;

            vRotation.x = m_Trans.localEulerAngles.x;
            vRotation.y = m_Trans.localEulerAngles.y;
            vRotation.z = m_Trans.localEulerAngles.z;
            // localEulerAngles come back in the 0 to 360 range; converting them matches the
            // target's -180 to 180 range.
            vRotation = MathTool.Do360To180(vRotation);

            // Each axis snaps when within one step, or else moves one step in the direction
            // MathTool picks. iCount reaches 3 only when all three axes snapped in this same
            // frame.
            if (Mathf.Abs(m_vMoveAngle.x - vRotation.x) <= fRotationAngle)
            {
                vRotation.x = m_vMoveAngle.x;
                iCount++;
            }else{
                vRotation.x += MathTool.CalcAngleDeltaAround180(vRotation.x, m_vMoveAngle.x, fRotationAngle);
            }

            if (Mathf.Abs(m_vMoveAngle.y - vRotation.y) <= fRotationAngle)
            {
                vRotation.y = m_vMoveAngle.y;
                iCount++;
            }
            else
            {
                vRotation.y += MathTool.CalcAngleDeltaAround180(vRotation.y, m_vMoveAngle.y, fRotationAngle);
            }

            if (Mathf.Abs(m_vMoveAngle.z - vRotation.z) <= fRotationAngle)
            {
                vRotation.z = m_vMoveAngle.z;
                iCount++;
            }
            else
            {
                vRotation.z += MathTool.CalcAngleDeltaAround180(vRotation.z, m_vMoveAngle.z, fRotationAngle);
            }

            m_Trans.localEulerAngles = vRotation;

            if (iCount >= 3)
            {
                m_bIsRotation = false;
            }
        }
    }
}//end MoveTool class

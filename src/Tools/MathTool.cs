/*
 * Vector and angle helpers for rotating objects. Do360To180 and the two CalcAngleDeltaAround180
 * overloads work on angles in the -180 to 180 range and decide whether the way between two angles
 * passes through 0 or through ±180. MoveTool uses the speed overload to step rotations one axis at
 * a time.
 */
using UnityEngine;

namespace Tools
{
    public class MathTool
    {
        private static Vector2 ScreenSize = Vector2.zero;

        public MathTool()
        {
        }
        /// <summary>
        /// 当前欧拉角转朝向
        /// </summary>
        /// <param name="EularAngle">Euler angle.</param>
        public static Vector3 AngleToForward(Vector3 EularAngle)
        {
            Quaternion rotation = Quaternion.Euler(EularAngle);
            return (rotation * Vector3.forward).normalized;
        }
        /// <summary>
        /// 向量朝向转欧拉角
        /// </summary>
        /// <returns>欧拉角</returns>
        /// <param name="Forward">Forward.</param>
        public static Vector3 ForwardToAngle(Vector3 Forward)
        {
            // A zero vector has no direction, so it is returned as is instead of being passed to
            // LookRotation.
            if (Forward == Vector3.zero)
            {
                return Forward;
            }
            return Quaternion.LookRotation(Forward).eulerAngles;
        }
        public static Vector3 WorldPosToNGUIPos(Camera camera, Vector3 worldPos)
        {
            // Returns the world position unchanged; the camera is not used.
            return worldPos;
        }
        /// <summary>
        /// 计算方位之间的角度差
        /// </summary>
        /// <returns>向量A朝向向量B的欧拉角差</returns>
        public static Vector3 RotationAngle(Vector3 vStartDir, Vector3 vEndDir)
        {
            // Each Euler result lies in 0 to 360, so the components of the difference can range
            // from -360 to 360 and are not wrapped.
            return ForwardToAngle(vEndDir) - ForwardToAngle(vStartDir);
        }
        // 将360度的欧拉角转换到180
        public static Vector3 Do360To180(Vector3 vAngle)
        {
            // Each axis gets at most one 360 subtraction: 270 becomes -90, and negative inputs
            // pass through unchanged.
            if (vAngle.x >= 180f)
            {
                vAngle.x -= 360f;
            }
            if (vAngle.y >= 180f)
            {
                vAngle.y -= 360f;
            }
            if (vAngle.z >= 180f)
            {
                vAngle.z -= 360f;
            }
            return vAngle;
        }
        // 计算两个角度基于全180°之间的角度差异方向。
        public static float CalcAngleDeltaAround180(float fCurAngle, float fDescAngle, float speed)
        {
            // When both angles have the same sign, the direct path crosses neither 0 nor 180, so
            // the step simply points toward the target. A zero angle makes the product zero and
            // takes the other branch, where it counts as the negative side.
            if (fCurAngle * fDescAngle > 0f)
            {
                if (fDescAngle >= fCurAngle)
                {
                    return speed;
                }
                else
                {
                    return -speed;
                }
            }
            else
            {
                float fDeltaAngle = 0f;
                // fTotalDelta is the arc through 0 and fDeltaAngle the arc through 180. For 170 to
                // -170 they are 340 and 20, so the step is +speed and crosses 180. For 30 to -40
                // they are 70 and 290, so the step is -speed through 0.
                float fTotalDelta = Mathf.Abs(fCurAngle) + Mathf.Abs(fDescAngle);
                if (fCurAngle > 0f)
                {
                    fDeltaAngle = fDeltaAngle + (180f - fCurAngle);
                }
                else
                {
                    fDeltaAngle = fDeltaAngle + (180f + fCurAngle);
                }
                if (fDescAngle > 0f)
                {
                    fDeltaAngle = fDeltaAngle + (180f - fDescAngle);
                }
                else
                {
                    fDeltaAngle = fDeltaAngle + (180f + fDescAngle);
                }
                if (fDeltaAngle >= fTotalDelta)
                {
                    if (fCurAngle > 0f)
                    {
                        return -speed;
                    }
                    else
                    {
                        return speed;
                    }
                }
                else
                {
                    if (fCurAngle > 0f)
                    {
                        return speed;
                    }
                    else
                    {
                        return -speed;
                    }
                }
            }
        }
        // 计算两个角度基于全180°之间的角度差异方向。
        public static float CalcAngleDeltaAround180(float fCurAngle, float fDescAngle)
        {
            // Returns the signed shorter difference instead of a fixed step. With the same sign it
            // is desc minus cur. Otherwise it is the arc through 0 or through 180, signed by the
            // side cur is on, so 170 to -170 gives +20.
            if (fCurAngle * fDescAngle > 0f)
            {
                return fDescAngle - fCurAngle;
            }
            else
            {
                float fDeltaAngle = 0f;
                float fTotalDelta = Mathf.Abs(fCurAngle) + Mathf.Abs(fDescAngle);
                if (fCurAngle > 0f)
                {
                    fDeltaAngle = fDeltaAngle + (180f - fCurAngle);
                }
                else
                {
                    fDeltaAngle = fDeltaAngle + (180f + fCurAngle);
                }
                if (fDescAngle > 0f)
                {
                    fDeltaAngle = fDeltaAngle + (180f - fDescAngle);
                }
                else
                {
                    fDeltaAngle = fDeltaAngle + (180f + fDescAngle);
                }
                if (fDeltaAngle >= fTotalDelta)
                {
                    if (fCurAngle > 0f)
                    {
                        return -fTotalDelta;
                    }
                    else
                    {
                        return fTotalDelta;
                    }
                }
                else
                {
                    if (fCurAngle > 0f)
                    {
                        return fDeltaAngle;
                    }
                    else
                    {
                        return -fDeltaAngle;
                    }
                }
            }
        }
    }
}

/*
 * Smooths a followed position, such as a camera's, by steering a velocity toward where the target
 * is predicted to be. Each Update estimates the target's velocity from its last position, aims
 * ahead by prediction times that velocity, and blends the old velocity toward the remaining gap.
 * Passing reset as true snaps straight to the target.
 */
using UnityEngine;

public class SmoothFollowerObj
{
    //目标的位置
    Vector3 targetPosition = Vector3.zero;

    //智能摄像机的位置
    Vector3 position = Vector3.zero;

    //目标的速度
    Vector3 velocity = Vector3.zero;

    //智能摄像机（位置）跟随目标（位置）的速度
    private float smoothingTime;

    //智能摄像机（位置）偏移目标位置的量
    private float prediction;


	//初始化智能摄像机的参数
    public SmoothFollowerObj(float smoothingTime)
    {
        this.smoothingTime = smoothingTime;

        //偏移量等于1
        prediction = 1;
    }


	//初始化智能摄像机的参数并传入偏移量
    public SmoothFollowerObj(float smoothingTime, float prediction)
    {
        this.smoothingTime = smoothingTime;
        this.prediction = prediction;
    }


    //只传入目标位置
    public Vector3 Update(Vector3 targetPositionNew, float deltaTime)
    {
        
        //目标当前位置与前一位置之间的差值
        Vector3 targetVelocity = (targetPositionNew - targetPosition) / deltaTime;

        //更新前一位置到当前位置
        targetPosition = targetPositionNew;


        //时间相关平滑函数
        var t = Mathf.Min(1f, deltaTime / smoothingTime);

		//智能摄像机跟随目标的速度
        velocity = velocity * (1f - t) + (targetPosition + targetVelocity * prediction - position) * t;
        //智能摄像机跟随目标的位置
        position += velocity*Time.deltaTime;

        // Example: deltaTime 0.02 with smoothingTime 0.1 gives t 0.2, so velocity keeps 80% of its
        // old value and takes 20% of the gap. Position then moves by velocity times
        // Time.deltaTime, not the argument. deltaTime must be above zero, since it divides the
        // target's movement.
        return position;
    }

    //传入目标位置和是否有镜头切换时智能摄像机也跟着切换
    public Vector3 Update(Vector3 targetPositionNew, float deltaTime, bool reset)
    {
        //每次出现镜头切换重置位置和速度
        if (reset)
        {
            // Setting targetPosition as well keeps the next call's velocity estimate from seeing a
            // jump.
            targetPosition = targetPositionNew;
            position = targetPositionNew;
            velocity = Vector3.zero;
            return position;
        }

        //否则调用只传入目标位置的重载
        return Update(targetPositionNew, deltaTime);
    }


    //获得摄像机的位置Vector3
    public Vector3 GetPosition() { return position; }

    //获得摄像机的速度Vector3 
    public Vector3 GetVelocity() { return velocity; }
    
}

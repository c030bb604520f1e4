/*
 * A homing missile: it flies like SimpleMissile until its target comes within directAttackDist,
 * then steers toward a point 0.6 above the target with ground alignment off. Its raycast tilts it
 * along the track toward the waypoint at curIdx instead of straight ahead.
 */
using UnityEngine;


public class SeekerMissile : SimpleMissile {
	public float directAttackDist = 10;
	float attackDist = 10;
	
	public Transform target;
	Vector3 targetPos;
	Vector3 dir;
	public float seekPrecision = 2;
	public int curIdx;
	Vector3 destPos = Vector3.zero;
    public override void Start()
    {
		base.Start();
		dir = myTransform.forward;
		// Set after base.Start, which assigns SimpleMissile.
		propType = PropType.SeekerMissile;
	}
	
	protected override void Move()
	{
		if( target == null)
		{
			enableRayCast = true;
			base.Move();
			return;
		}
		
		targetPos = target.position;
		targetPos.y += 0.6f;
		Vector3 targetDir = targetPos - myTransform.position;
		float distance = targetDir.magnitude;
		
		if( distance < directAttackDist)
		{
			targetDir /= distance;
			enableRayCast = false;
			// Turns a fraction deltaTime times seekPrecision toward the target each step: with a
			// 0.02 step and precision 2, 4% per step.
			dir = Vector3.Slerp(dir, targetDir, Time.deltaTime * seekPrecision);
			body.rotation = Quaternion.LookRotation(dir);
			body.position += dir * speed * Time.deltaTime;
		}else
		{
			enableRayCast = true;
			base.Move();
			// Reset so homing, once in range, starts from the current heading.
			dir = myTransform.forward;
		}
	}
	
	protected override void RayCast()
	{
		Vector3 position = myTransform.position;
		bool b1 = Physics.Raycast(position , myTransform.TransformDirection(Vector3.down) , out hit1 , 10  , mask);
		WayPointsMgr.Instance.GetTargetIdx(ref curIdx , position);
		WayPointsMgr.Instance.GetPosition(curIdx, out destPos);
		Vector3 dir1 = (destPos - position).normalized;
		bool b2 = Physics.Raycast(position + dir1 * 0.1f , myTransform.TransformDirection(Vector3.down) , out hit2 , 10  , mask);
		if(!b1 || !b2) return;
		Vector3 d = hit2.point - hit1.point;	
		myTransform.rotation = Quaternion.LookRotation(d);
	}
	

}

/*
 * Fires pooled bullets from a turret and turns its gun carriage, with all behaviour read from the
 * Parameter entry at paraIndex. Update starts a firing coroutine only while _isShoot is true, and
 * clears the flag first so only one cycle runs at a time. The coroutine sets the flag again after
 * intervalTime. fireType 0 fires one volley per cycle and fireType 1 fires shootNum volleys.
 * rotateType 0 eases the carriage toward the player and rotateType 1 spins it steadily.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Parameter
{
	public int fireType;			//0:单发 1:连续
	public int rotateType;			//0:自动追踪 1:自动旋转
	public int bulletPrefab;	    //子弹物体编号。
	public Transform[] bulletPos;	//子弹位置
	public float fireTime;			//每次开火所需时间
	public float intervalTime;		//一个周期的间隔时间
	public float singleIntervalTime;//2个子弹间隔时间（连续射击）
	public int shootNum;            //连续射击次数
	public Transform gunCarriage;	//炮管
	public float gunRotateSpeed = 80;//炮管旋转速度
}
public class BulletFlower : MonoBehaviour {
	public Parameter[] parameter;
	public int paraIndex;
	
	private GameObject _thisObj;
	private bool _isShoot = true;
	
	// Use this for initialization
	void Start () {
		_thisObj = gameObject;
	}
	
	void OnEnable()
	{
		// Unity stops coroutines when the object is deactivated, so a cycle cut off mid-way never
		// resets the flag; resetting it here lets a reused turret fire again.
		_isShoot = true;
	}
	
	// Update is called once per frame
	void Update () {
		// A fireType other than 0 or 1 never starts a coroutine, so that turret never fires.
		if(parameter[paraIndex].fireType == 0)
		{
			if(_isShoot == true)
			{
				_isShoot = false;
				StartCoroutine(Shoot1());
			}
		}
		else if(parameter[paraIndex].fireType == 1)
		{
			if(_isShoot == true)
			{
				_isShoot = false;
				StartCoroutine(Shoot2());
			}
		}
		
		if(parameter[paraIndex].rotateType == 0)
		{
			GunCarriageRotate1();
		}
		else if(parameter[paraIndex].rotateType == 1)
		{
			GunCarriageRotate2();
		}
	}
	//追踪旋转
	void GunCarriageRotate1()
	{
		if(PlayerManager.playerTransform!=null)
		{
			Quaternion initialRotation = Quaternion.LookRotation(PlayerManager.playerTransform.position - parameter[paraIndex].gunCarriage.position);
		    // Only the yaw of the look rotation is kept so the carriage stays level; each frame it
		    // closes deltaTime*2 of the remaining angle, about 3% at 60 fps.
		    parameter[paraIndex].gunCarriage.rotation = Quaternion.Slerp(parameter[paraIndex].gunCarriage.rotation,Quaternion.Euler(0,initialRotation.eulerAngles.y,0),Time.deltaTime* 2f);
		}
	}
	//自动旋转
	void GunCarriageRotate2()
	{
		parameter[paraIndex].gunCarriage.Rotate(Vector3.up * Time.deltaTime * parameter[paraIndex].gunRotateSpeed);
	}
	
	IEnumerator Shoot1()
	{
		// One cycle lasts fireTime plus intervalTime, so fireTime 1 and intervalTime 2 give a
		// volley every 3 s.
		yield return new WaitForSeconds(parameter[paraIndex].fireTime);
		{
		    for(int i=0;i<parameter[paraIndex].bulletPos.Length;i++)
			{
			    // Skips spawning if the turret was deactivated during the wait.
			    if(_thisObj.activeSelf)
			    {
				    ObjectBuffer.InstantiateObject(2,parameter[paraIndex].bulletPrefab,parameter[paraIndex].bulletPos[i].position,parameter[paraIndex].bulletPos[i].rotation);
			    }
			}
		}
		yield return new WaitForSeconds(parameter[paraIndex].intervalTime);
		_isShoot = true;
	}
	IEnumerator Shoot2()
	{
		yield return new WaitForSeconds(parameter[paraIndex].fireTime);
		for(int i=0;i<parameter[paraIndex].shootNum;i++)
		{
		    for(int j=0;j<parameter[paraIndex].bulletPos.Length;j++)
			{
			    if(_thisObj.activeSelf)
			    {
				    ObjectBuffer.InstantiateObject(2,parameter[paraIndex].bulletPrefab,parameter[paraIndex].bulletPos[j].position,parameter[paraIndex].bulletPos[j].rotation);
			    }
			}
			// A full burst cycle takes fireTime + shootNum*singleIntervalTime + intervalTime, for
			// example 0.5 + 3*0.2 + 2 = 3.1 s.
			yield return new WaitForSeconds(parameter[paraIndex].singleIntervalTime);
		}
		yield return new WaitForSeconds(parameter[paraIndex].intervalTime);
		_isShoot = true;
	}
}

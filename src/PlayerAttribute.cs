/*
 * Serializable holder for a tank's upgrade levels plus fixed value tables of eleven entries each,
 * indexes 0 to 10.
 */
using UnityEngine;
[System.Serializable]
	public class PlayerAttribute 
	{
		public	int weaponsLevel ;    //武器强度等级
		public	int ArmorLevel ;      //防护等级
		public	int moveSpeedLevel ;  //运动速度
		public	int attackSpeedLevel ;//攻击速度
		public	int turretSpeedLevel ;//炮塔转速
		public int propsAdsorptionLevel ;//道具范围
		public	int[] attInitVal ;    //特殊坦克属性初始值
		public float[] propsAdsorptionDis = new float[]  {0,20,28,35,38,40,44,46,52,60,70};//道具吸取范围值
		public float[] walkingSpeed = new float[] {20,22,24,25,26,27,28,29,30,33,35};//行走速度
		public float[] turretSpeed = new float[] {4,4.5f,5f,5.5f,6,6.5f,7,7.5f,8,8.5f,10};//炮塔转速
		public float[] armorPercentage=new float[]{10,16,24,34,46,60,76,94,114,136,160};//防护力百分比
		public float[] weaponsPercentage=new float[]{1,4,4,20,38,90,128,172,222,278,340};//火力百分比
		/// <summary>
		/// Unlike the other tables this one falls, from 0.3 to 0.1, so higher indexes give smaller
		/// values.
		/// </summary>
		public float[] attackSpeed=new float[]{0.3f,0.289f,0.276f,0.261f,0.244f,0.225f,0.204f,0.181f,0.156f,0.129f,0.1f};//攻击速度
		
}

/*
 * Pairs a menu's panel prefab with the live menu transform.
 */
using UnityEngine;
using System;

 //UI节点类
    [Serializable]
    public class UIMenu 
    {
		public Transform MenuPanel; //节点对应的预置件
        [HideInInspector]
        public Transform menu; //节点本身  
    }

/*
 * Serializable record linking an id, a prefab and its parent IAPContainer.
 */
using UnityEngine;
using System;

namespace SIS
{
	[Serializable]
	public class ShopContainer
	{
		public string id;
		public GameObject prefab;
		public IAPContainer parent;
	}	
}

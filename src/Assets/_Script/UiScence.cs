/*
 * At start, registers this object in DataSource.SaveScence and keeps it and the three panels alive
 * across scene loads.
 */
using UnityEngine;

public class UiScence : MonoBehaviour
{
		//Ts界面
		public GameObject ChouKa;
		public GameObject JinHua;
		public GameObject LianChou;

		private	int stage;
		// Use this for initialization
		void Start ()
		{
			DataSource.SaveScence = gameObject;
			DontDestroyOnLoad(gameObject);
			DontDestroyOnLoad(ChouKa);
			DontDestroyOnLoad(JinHua);
			DontDestroyOnLoad(LianChou);
		}
}

using System.Collections.Generic;
using UnityEngine;

namespace LORROTEC
{
	/// <summary>
	/// Base of the managers. Each manager registers itself when it is created, so GetInstance finds it
	/// from Awake on, and leaves the register when destroyed. Unity's Start, Update, LateUpdate and
	/// OnDestroy run its DoStart, GameUpdate, LateGameUpdate and DoStop, so a manager needs no other
	/// driver. (Registering in the constructor also covers managers that declare their own Awake.)
	/// </summary>
	public class CGameManager : CGameBehaviour
	{
		private static List<CGameManager> s_lstManagers = new List<CGameManager>();

		public CGameManager()
		{
			lock (s_lstManagers)
			{
				s_lstManagers.Add(this);
			}
		}

		/// <summary>
		/// The first live manager of type T (a manager on a scene object that is not destroyed), or
		/// null when there is none.
		/// </summary>
		public static T GetInstance<T>() where T : CGameManager
		{
			lock (s_lstManagers)
			{
				foreach (CGameManager l_manager in s_lstManagers)
				{
					if (l_manager is T && l_manager != null && l_manager.gameObject != null)
					{
						return (T)l_manager;
					}
				}
			}
			return null;
		}

		void Start()
		{
			DoStart();
		}

		void Update()
		{
			GameUpdate(Time.deltaTime);
		}

		void LateUpdate()
		{
			LateGameUpdate(Time.deltaTime);
		}

		void OnDestroy()
		{
			DoStop();
			lock (s_lstManagers)
			{
				s_lstManagers.Remove(this);
			}
		}
	}
}

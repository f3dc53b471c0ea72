// Stand-in for the Game Jolt API client: score tables kept in memory; sign-in is not rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GameJolt.API.Objects {

	public class Score {
		public int Value { get; set; }
		public string PlayerName { get; set; }
	}

	public class User {
		public string Name { get; set; }
	}
}

namespace GameJolt.API.Core {

	/// <summary>One instance, made at the first use and kept across scene loads.</summary>
	public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour, new() {
		private static T instance;

		public static T Instance {
			get {
				if (instance == null) {
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					instance = go.AddComponent<T>();
				}
				return instance;
			}
		}
	}
}

namespace GameJolt.API {

	public class Manager : Core.MonoSingleton<Manager> {
		/// <summary>Null unless a test signs a user in.</summary>
		public Objects.User CurrentUser { get; set; }
	}

	public static class Scores {
		private static readonly Dictionary<int, List<Objects.Score>> tables = new Dictionary<int, List<Objects.Score>>();

		/// <summary>Posts as the signed-in user.</summary>
		public static void Add(int value, string text, int tableID, string extraData, Action<bool> callback) {
			Add(value, text, null, tableID, extraData, callback);
		}

		/// <summary>Posts under the guest name, or without one as the signed-in user; with nobody signed in it answers false.</summary>
		public static void Add(int value, string text, string guestName, int tableID, string extraData, Action<bool> callback) {
			string name = string.IsNullOrEmpty(guestName) ? Manager.Instance.CurrentUser?.Name : guestName;
			if (name != null) {
				table(tableID).Add(new Objects.Score { Value = value, PlayerName = name });
			}
			callback(name != null);
		}

		/// <summary>The table's scores, highest first, at most limit; userOnly keeps the signed-in user's.</summary>
		public static void Get(Action<Objects.Score[]> callback, int tableID, int limit, bool userOnly) {
			string user = Manager.Instance.CurrentUser?.Name;
			callback(table(tableID).Where(s => !userOnly || s.PlayerName == user).OrderByDescending(s => s.Value).Take(limit).ToArray());
		}

		private static List<Objects.Score> table(int tableID) {
			if (!tables.ContainsKey(tableID)) {
				tables[tableID] = new List<Objects.Score>();
			}
			return tables[tableID];
		}
	}
}

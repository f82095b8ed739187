// Stand-in for Steam's achievement calls (Steam's client is not on these machines): SetAchievement
// marks an achievement, StoreStats stores what is marked, and GetAchievement reads the stored state.
using System.Collections.Generic;

namespace Steamworks {
	public static class SteamUserStats {
		static readonly HashSet<string> marked = new HashSet<string>(), stored = new HashSet<string>();

		public static bool SetAchievement(string pchName) {
			marked.Add(pchName);
			return true;
		}

		public static bool StoreStats() {
			stored.UnionWith(marked);
			return true;
		}

		public static bool GetAchievement(string pchName, out bool pbAchieved) {
			pbAchieved = stored.Contains(pchName);
			return true;
		}

		public static bool ResetAllStats(bool bAchievementsToo) {
			if (bAchievementsToo) {
				marked.Clear();
				stored.Clear();
			}
			return true;
		}
	}
}

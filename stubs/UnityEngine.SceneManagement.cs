// Stand-in for Unity's scene loading (UnityEngine.SceneManagement). Scenes are built by code that
// the host registers under the scene's name, in place of the scene files.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static bool s_bLoading = false;
		private static Dictionary<string, Action> s_builders = new Dictionary<string, Action>();

		/// <summary>
		/// Host only: the builder creates the scene's objects as its scene file would.
		/// </summary>
		public static void RegisterScene(string sceneName, Action builder)
		{
			s_builders[sceneName] = builder;
		}

		/// <summary>
		/// Drops the loaded objects and builds the named scene; its objects wake once all are built.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			PlayerLoop.Unload();
			s_bLoading = true;
			try
			{
				s_builders[sceneName]();
			}
			finally
			{
				s_bLoading = false;
			}

			foreach (GameObject go in GameObject.s_objects.ToList())
			{
				if (go.activeInHierarchy)
				{
					go.Wake();
				}
			}
		}
	}
}

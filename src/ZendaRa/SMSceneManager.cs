/*
 * Maps scene names to transition prefab paths and starts a scene change by spawning the configured
 * transition prefab from Resources and handing it the target scene id. SceneTransitionConfig.Init
 * builds the lookup that LoadScreen(string) reads. That overload records the previous and current
 * scene names after delegating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZendaRa {
	[System.Serializable]
	public class SceneTransition 
	{
		public string sceneName;
		public string transitionPrefabPath;
	}

	[System.Serializable]
	public class SceneTransitionConfig 
	{
		public System.Collections.Generic.List<SceneTransition> sceneTransitionList;
		public Dictionary<string,SceneTransition> sceneTransitionDictionary;

		public void Init()
		{
			// ToDictionary throws on a duplicate sceneName; LoadScreen needs this called first,
			// since nothing else fills the dictionary.
			sceneTransitionDictionary = sceneTransitionList.ToDictionary (dd => dd.sceneName, dd => dd);
		}
	}
	
	[DisallowMultipleComponent]
	[AddComponentMenu("")]
	public class SMSceneManager : MonoBehaviour 
	{	
		public static SMSceneManager Instance;

		public string CurrentScene {
			get;
			protected set;
		}

		void Awake()
		{
			Instance = this;
		}

		public string LastScene {
			get;
			protected set;
		}

		public void LoadScreen(string targetSceneName)
		{
			if(!ZendaRaData.Instance.sceneTransitionConfig.sceneTransitionDictionary.ContainsKey(targetSceneName))
			{
				Debug.LogError("未配置场景切换，场景名："+targetSceneName);
				return;
			}

			var transition = ZendaRaData.Instance.sceneTransitionConfig.sceneTransitionDictionary [targetSceneName];
			LoadScreen (targetSceneName,transition.transitionPrefabPath);

			// The names are updated only if the call above did not throw.
			LastScene = CurrentScene;
			CurrentScene = targetSceneName;
		}
		
		public void LoadScreen(string screenId, string transitionPrefab) {
			// create a new pair of screen and transition
			if (string.IsNullOrEmpty(transitionPrefab)) 
			{
				Debug.LogError("given transition prefab must not be null or empty.");
				return;
			}

			GameObject transPrefab = Resources.Load(transitionPrefab) as GameObject;
			if (transPrefab == null) 
			{
				throw new ArgumentException("no transition prefab found at path " + transitionPrefab);
			}

			GameObject transition = MonoBehaviour.Instantiate(transPrefab);
			SMTransition trans_comp = transition.GetComponent<SMTransition>();
			if (trans_comp == null) 
			{
				throw new ArgumentException("no transition found at prefab " + transitionPrefab);
			}

			// Only the scene id is set here; nothing in this method loads the scene itself.
			trans_comp.screenId = screenId;
		}
	}
}

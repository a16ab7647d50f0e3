/*
 * After the delay, optionally frees memory between dungeon defense waves. UpdateAction calls
 * CleanResources once the delay has passed. CleanResources skips wave 1, restored games and waves
 * that are not multiples of cleanInterval. Otherwise it either starts an unused-asset unload and a
 * coroutine that polls until it finishes, or goes straight to the optional garbage collection.
 * Either path sets isComplete, which lets IsCompletable finish, and DoComplete clears the flags.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class WaveResourceCleanAction : EventAction
{
	[UnityEngine.SerializeField]
	private int cleanInterval;
	
	/// <summary>
	/// Also makes sure CleanResources runs only once per run of the action.
	/// </summary>
	private bool isStartTime;
	private bool isComplete;
	
	private AsyncOperation asyncOperation;

	//---------------------------------- EventAction function override area begin ------------------------------
	public override void Setup()
	{
		base.Setup();

		currentAccumTime = 0f;
	}

	protected override void UpdateAction()
	{
		if (isStartTime == false)
		{
			currentAccumTime += Time.deltaTime;
			if (currentAccumTime >= delay)
			{
				isStartTime = true;
				
				CleanResources();
			}
		}
	}
	
	protected override bool IsCompletable()
	{
		if (isStartTime == false)
		{
			return false;
		}
		
		if (isComplete == false)
		{
			return false;
		}

		return true;
	}
	
	protected override void DoComplete()
	{
		this.isStartTime = false;
		this.isComplete = false;
		this.asyncOperation = null;
	}

	public override void OnSkipEventScript()
	{
		excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}
	//---------------------------------- EventAction function override area end ------------------------------
	
	
	//---------------------------------- CleanResources area begin ------------------------------
	
	IEnumerator WaitUntilCleanResources()
	{
		while (true)
		{
			// Yields one frame while the unload is still running; a null operation falls through
			// at once.
			if (this.asyncOperation != null && this.asyncOperation.isDone == false)
			{
				yield return null;	
			}
			else
			{
				break;	
			}
		}
		
		PostCleanResources();
		
		
		
		this.isComplete = true;
	}
	
	void PostCleanResources()
	{
		if(GameConfig.instance.gcCollect)
		{
			System.GC.Collect();
			// Waiting here blocks until the finalizers queued by the collection have run.
			System.GC.WaitForPendingFinalizers();
		}
	}
	
	void CleanResources()
	{
		if(DungeonDefenseManager.instance.currentWave == 1 || DungeonDefenseManager.instance.isRestored)
		{
			this.isComplete = true;
			return;
		}
		
		// The cleanInterval check comes first, so the modulo never divides by zero.
		if(cleanInterval <= 0 || DungeonDefenseManager.instance.currentWave % cleanInterval != 0)
		{
			this.isComplete = true;
			return;
		}
		
		if(GameConfig.instance.unloadAsset)
		{
			// Completion is deferred to the coroutine, which sets isComplete once the unload is
			// done.
			this.asyncOperation = Resources.UnloadUnusedAssets();
			
			StartCoroutine(WaitUntilCleanResources());
		}
		else
		{
			PostCleanResources();
			this.isComplete = true;
		}
	}
	
	
	//---------------------------------- CleanResources area end ------------------------------
	
	
	//---------------------------------- Event script parsing area begin ------------------------------
	public override string ExtractionSetupDataToStr()
	{
		string buffer = base.ExtractionSetupDataToStr();
		// Appended after the base fields, where SelfSetupData reads it.
		buffer += GameEventParser.StrdataSpliter(cleanInterval.ToString());
		return buffer;
	}
	
	public override int SelfSetupData(params string[] datas)
	{
		int index = base.SelfSetupData(datas);
		cleanInterval = GameEventParser.GetStrTypeInt(datas, index++);
		return 0;
	}
	//---------------------------------- Event script parsing area end ------------------------------
    
           
}

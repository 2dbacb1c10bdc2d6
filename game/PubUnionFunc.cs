/*
 * Holds a string queue and two components that remove their game object when they start. RadioList
 * works first in, first out: Add links each new element after head, Get takes from tail, and each
 * element's pointer leads to the next newer one.
 */
using UnityEngine;
using System;


[Serializable]
public class RadioListElement
{
	public RadioListElement pointer;
	public string data;
}

[Serializable]
public class RadioList
{
	public RadioListElement head;
	public RadioListElement tail;
	
	public void Add(string d)
	{
		RadioListElement e = new RadioListElement();
		e.data = d;
		if( head==null )
		{
			head = e; tail = e;
			e.pointer = null;
			return;
		}
		else
		{
			// Links the old newest element forward to the new one, so walking from tail visits
			// elements oldest to newest.
			head.pointer = e;
			head = e;
		}
		
	}
	
	public bool Has(string d)
	{
		RadioListElement e = tail;
		while(e!=null)
		{
			if(e.data == d)
				return true;
			e = e.pointer;
		}
		return false;
	}
	
	public void AddDifferent(string d)
	{
		if( Has(d) )
			return;
		Add(d);
	}
	
	/// <summary>
	/// Removing the last element also clears head, so the next Add starts a fresh list.
	/// </summary>
	public string Get()
	{
		// An empty queue returns string.Empty.
		if(tail==null)
			return string.Empty;
			
		RadioListElement e = tail;
		tail = tail.pointer;
		if(tail==null)
			head = null;
			
		return e.data;
	}
	
	public bool Empty()
	{
		return tail==null;
	}
	
	public void Clear()
	{
		head = null; tail = null;
	}
}

public class RandomDelete : MonoBehaviour
{
public int deleteChancePercent = 50;

	public void Awake()
	{
		int p = 100-deleteChancePercent;
		// Keep threshold p = (100 - chance) * multiplier, e.g. 50% with multiplier 0.5 gives p =
		// 25, so rolls 25..99 destroy it (75%).
		p = (int)(p * MissionGenerator.townAADeleteMul);
		if( UnityEngine.Random.Range(0, 100) >= p )
		{
			Destroy(gameObject);
		}
	}
}

public class RemoveIfColorEditor : MonoBehaviour {

	public int level = 1;
	
	private void OnEnable()
	{
		// Removed once the colour editor level reaches this object's level.
		if( Premium.GetColorEditorLevel() >= level)
			Destroy(gameObject);
	}
}

/*
 * Pre-generates random integers from min up to but excluding max into a queue of capacity entries,
 * and refills it to capacity whenever it runs empty.
 */
using UnityEngine;
using System;  
using System.Collections;  
using System.Collections.Generic;  

public class RandQueue
{
	public int min = 0;
	public int max = 100;
	public int capacity = 10000;
	Queue<int> randQueue = new Queue<int>();
	
	public void CreateRand( int _min, int _max, int _capacity )
	{
		min = _min;
		max = _max;
		capacity = _capacity;
		
		randQueue = new Queue<int>( capacity );
		
		MakeRandQueue();
	}
	
	private void MakeRandQueue()
	{
		if( randQueue == null)
			randQueue = new Queue<int>( capacity );
		
		int possible = ( capacity- randQueue.Count);
		for( int i=0; i< possible ; i++)
			randQueue.Enqueue( UnityEngine.Random.Range( min, max ));
	}
	
	public int GetRandValue()
	{
		// With capacity 0 nothing is refilled, and Dequeue throws.
		if( randQueue.Count == 0)
			MakeRandQueue();
		
		return randQueue.Dequeue() ;
	}
	
	public int GetCount()
	{
		return randQueue.Count;
	}
}

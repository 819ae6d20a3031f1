/*
 * Keeps up to a fixed number of spare objects in a queue for reuse. The pool never creates objects
 * itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MemoryPool<T> where T:class
{
	private Queue<T> _objs = new Queue<T>();

	private int _maxSize = 10;

	public MemoryPool(int maxSize = 10)
	{
		_maxSize = maxSize;
	}
	
	public T Alloc()
	{
		T _t = null;

		if(_objs.Count>0)
		{
			_t = _objs.Dequeue();
		}

        // Returns null when the pool is empty, so the caller must create a new object.
        return _t;
	}	
	
	public bool Free(T t)
	{
		// Once the pool holds maxSize objects (10 by default), Free returns false and does not
		// keep the object.
		if(_objs.Count < _maxSize)
		{
			_objs.Enqueue(t);
			return true;
		}
       
		return false;
	}
	
	public void Dispose()
	{
		_objs.Clear();
	}
	
	public int Count
	{
		get{ return _objs.Count;}
	}
}

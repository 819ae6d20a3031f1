/*
 * Does the same bounded pooling as MemoryPool, but over ThreadSafeQueue, so Alloc and Free can be
 * called from several threads.
 */
using UnityEngine;

public class MemoryPoolSafe<T> where T:class
{
	private ThreadSafeQueue<T> _objs = new ThreadSafeQueue<T>();
	private int _maxSize = 10;

	public MemoryPoolSafe(int maxSize = 10)
	{
		_maxSize = maxSize;
	}
	
	public T Alloc()
	{
		T _t = null;
		if(_objs.Dequeue(out _t))
		{
			return _t;
		}
        
		return null;
	}	
	
	public void Free(T t)
	{
		// When the pool is full, the object is silently dropped and not kept.
		if(_objs.Count < _maxSize)
		{
			_objs.Enqueue(t);
			return;
		}
       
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

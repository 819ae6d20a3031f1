/*
 * Wraps a Queue<T> so that every member locks the same private object, which lets several threads
 * share one queue. Dequeue reports success instead of throwing on an empty queue, while Peek keeps
 * Queue behaviour. CopyToArray and InitFromArray move contents to and from plain collections.
 */
using System;  
using System.Collections.Generic;  
public class ThreadSafeQueue<T>  
{  
    /// <summary>
    /// This is the single lock shared by every member. Taking a different lock in any member would
    /// let two threads change the queue at once.
    /// </summary>
    private readonly object syncLock = new object();  
    //注意此处为需要线程安全的队列  
    private Queue<T> queue;  
    public ThreadSafeQueue()  
    {  
        //注意此处为需要线程安全的队列  
        queue = new Queue<T>();  
    }  
    /// <summary>  
    /// 获取队列中的T数量  
    /// </summary>  
    public int Count  
    {  
        get  
        {  
            lock (syncLock)  
            {  
                return queue.Count;  
            }  
        }  
    }  
    /// <summary>  
    /// 查看队列头的T  
    /// </summary>  
    public T Peek()  
    {  
        lock (syncLock)  
        {  
            // Like Queue.Peek, this throws InvalidOperationException when the queue is empty.
            return queue.Peek();  
        }  
    }  
    /// <summary>  
    /// 入队  
    /// </summary>  
    public void Enqueue(T obj)  
    {  
        lock (syncLock)  
        {  
            queue.Enqueue(obj);  
        }  
    }  
    /// <summary>  
    /// 出队  
    /// </summary>  
    /// <returns>如果队列中还有值，则返回该值，否则返回默认值</returns>  
    public bool Dequeue(out T t)  
    {  
        lock (syncLock)  
        {  
            // The count check and the dequeue happen under one lock, so another thread cannot
            // empty the queue between them.
            if (queue.Count > 0)  
            {  
                t = queue.Dequeue();  
                return true ;  
            }  
            else  
            {  
                t = default(T);  
                return false;  
            }  
        }  
    }  
    /// <summary>  
    /// 清空队列中的值  
    /// </summary>  
    public void Clear()  
    {  
        lock (syncLock)  
        {  
            queue.Clear();  
        }  
    }  
    /// <summary>  
    /// 将队列转换成数组  
    /// </summary>  
    public T[] CopyToArray()  
    {  
        lock (syncLock)  
        {  
            if (queue.Count == 0)  
            {  
                // An empty queue gives a new empty array rather than null.
                return new T[0];  
            }  
            T[] items = new T[queue.Count];  
            // The array is a snapshot in dequeue order, and later queue changes do not affect it.
            queue.CopyTo(items, 0);  
            return items;  
        }  
    }  
    public static ThreadSafeQueue<T> InitFromArray(IEnumerable<T> initValues)  
    {  
        ThreadSafeQueue<T> result = new ThreadSafeQueue<T>();  
        // A null source gives an empty queue. Otherwise the values are enqueued in enumeration
        // order.
        if (initValues == null)  
        {  
            return result;  
        }  
        foreach (T currentValue in initValues)  
        {  
            result.Enqueue(currentValue);  
        }  
        return result;  
    }
  
}  

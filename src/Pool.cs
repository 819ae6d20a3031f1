/*
 * Recycles objects of any type with a parameterless constructor in an unbounded queue.
 */
using System.Collections;
using System.Collections.Generic;

public class Pool<T> where T:new() {
    private Queue<T> curQueueList;

    public Pool() {
        this.curQueueList = new Queue<T>();
    }

    public T Spawn() {
        if (curQueueList.Count > 0) {
            return curQueueList.Dequeue();
        }
        // An empty queue means a fresh instance. Recycle stores objects as they are, so a spawned
        // object may still carry its old state.
        return new T();
    }

    public void Recycle(T t) {
        curQueueList.Enqueue(t);
    }

    public void Destroy() {
        curQueueList.Clear();
    }
}

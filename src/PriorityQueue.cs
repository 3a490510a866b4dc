using System;
using System.Collections.Generic;

/// <summary>
/// Priority queue container using binary heap system
/// 
/// Elements need to implement IComparable that allows the object ordering in the queue
/// class MyT : IComparable<MyT>{...}
/// 
/// PriorityQueue<MyT> myQ = new PriorityQueue<MyT>();
/// 
/// INTERFACE
///     Enqueue insert element into the queue
///     Dequeue extracts the head element
///     Count gives the number of elements in the queue
///     Peek gives the head element without extracting it
///     ToString to get a vew
/// 
/// </summary>
public class PriorityQueue<T> where T : IComparable<T>
{
    /// <summary>
    /// Binary min-heap stored as an array. Each element compares &lt;= its children at 2i+1 and
    /// 2i+2, so data[0] is always the smallest.
    /// </summary>
    private List<T> data;

    /// <summary>
    /// Container constructor.
    /// </summary>
    public PriorityQueue()
    {  
		this.data = new List<T>();
	}

    /// <summary>
    /// Insert an element into the queue.
    /// </summary>
    /// <param name="item">Element.</param>
    public void Enqueue(T item)
    {  // insert add at end and reorder heap
        data.Add(item);
        int ci = data.Count - 1; // child index; start at end

        while (ci > 0)
        {
            // Integer division maps both children to one parent, e.g. indices 5 and 6 both give 2.
            int pi = (ci - 1) / 2; // parent index
            // Stopping on equal leaves ties unordered, so equal items are not guaranteed to come
            // out in insertion order.
            if (data[ci].CompareTo(data[pi]) >= 0)
                break; // child item is larger than (or equal) parent so we're done
            T tmp = data[ci]; data[ci] = data[pi]; data[pi] = tmp;
            ci = pi;
        }
    } // Enqueue

    /// <summary>
    /// Extracts the head element and discards it from the queue.
    /// </summary>
    /// <returns>Head element.</returns>
	public T Dequeue()
    {  
    	// assumes pq is not empty; up to calling code   
        int li = data.Count - 1; // last index (before removal)
        T frontItem = data[0];   // fetch the front
        // The last element moves to the root and then sinks. With a single element it is copied
        // onto itself before removal, and the loop exits at once because li becomes -1.
        data[0] = data[li];
        data.RemoveAt(li);

        --li; // last index (after removal)
        int pi = 0; // parent index. start at front of pq
        
        while (true)
        {
            // Children of parent p sit at 2p+1 and 2p+2, e.g. p=1 has children 3 and 4.
            int ci = pi * 2 + 1; // left child index of parent
            if (ci > li) break;  // no children so done
            int rc = ci + 1;     // right child
            // The right child is chosen only when strictly smaller, so ties go to the left child.
            if (rc <= li && data[rc].CompareTo(data[ci]) < 0) // if there is a right child and that child is less than 
                ci = rc;
            if (data[pi].CompareTo(data[ci]) <= 0) break; // parent is smaller than (or equal) to smallest child so done
            T tmp = data[pi]; data[pi] = data[ci]; data[ci] = tmp; // swap parent and child
            pi = ci;
        }
        
        return frontItem;
    } // Dequeue()

    /// <summary>
    /// Extracts the head element without discard it from the queue.
    /// </summary>
    /// <returns>The top element.</returns>
    public T Peek()
    {  
        // Throws ArgumentOutOfRangeException on an empty queue.
        T frontItem = data[0];
        return frontItem;
    }

    /// <summary>
    /// Gets the number of elements in the queue.
    /// </summary>
    /// <returns>Number of elements queued.</returns>
    public int Count()
    {   
        return this.data.Count;
    }

    /// <summary>
    /// String representation of the queue.
    /// </summary>
    /// <returns>String queue representation.</returns>
    public override string ToString()
    {  string s = "";
        // Lists the elements in heap array order, which is not sorted order.
        for (int i = 0; i < data.Count; ++i)
            s += data[i].ToString() + " ";
        s += "count = " + data.Count;
        return s;
    }

    /// <summary>
    /// Determines whether this instance is consistent.
    /// </summary>
    /// <returns><c>true</c> if this instance is consistent; otherwise, <c>false</c>.</returns>
	public bool IsConsistent()
    {  
        // is the heap property true for all data?
        if (data.Count == 0) return true;
        int li = data.Count - 1; // last index
        // Checks every parent against both its children, at O(n) per call.
        for (int pi = 0; pi < data.Count; ++pi) // each parent index
        {
            int lci = 2 * pi + 1; // left child index
            int rci = 2 * pi + 2; // right child index

            if (lci <= li && data[pi].CompareTo(data[lci]) > 0) return false; // if there is a left child, is it greater?
            if (rci <= li && data[pi].CompareTo(data[rci]) > 0) return false; // if there is a right child, is it greater?
        }
        
        return true; // passed all checks
    }

} // PriorityQueue

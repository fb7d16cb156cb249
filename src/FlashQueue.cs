using System;
using System.Collections;

public class FlashQueue{

    ArrayList list;


    /// <summary>
    /// Initializes a new instance of the FlashQueue class.
    /// </summary>
    public FlashQueue(){
        list = new ArrayList ();
    } // End FlashQueue constructor


    /// <summary>
    /// Gets the number of items in the queue.
    /// </summary>
    public int Count { get { return list.Count; } }

    /// <summary>
    /// Adds the specified object to the queue.
    /// </summary>
    public void Enqueue(Object obj){
        list.Add (obj);
    } // End Enqueue method

    /// <summary>
    /// Peeks the front most item in the queue.
    /// </summary>
    public Object Peek(){
        // On an empty queue this throws ArgumentOutOfRangeException, and so does Dequeue.
        return list [0];
    } // End Peek method

    /// <summary>
    /// Removes the first item in the queue.
    /// </summary>
    public Object Dequeue(){
        Object obj = list [0];
        // RemoveAt(0) shifts every remaining item down, so each dequeue costs time proportional to
        // Count.
        list.RemoveAt (0);
        return obj;
    } // End Dequeue method

    /// <summary>
    /// Clears the queue.
    /// </summary>
    public void Clear() {
        // A new list replaces the old one instead of emptying it.
        list = new ArrayList ();
    } // End Clear method

} // End FlashQueue class

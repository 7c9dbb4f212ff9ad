/*
 * Modal that, on Close, runs every registered callback in the order added and then closes
 * normally. Null entries are skipped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CallbackWindow : ModalWindow
{
    public delegate void Callback();

    protected List<Callback> _callback = new List<Callback>();

	public void SetCallback(Callback callback)
    {
        _callback.Add(callback);
    }

    public override void Close()
    {
        foreach(Callback callback in _callback)
        {
            if(callback != null)
            	callback();
        }

        base.Close();
    }
};

/*
 * Switches between a set of GameObjects so only one is active at a time, chosen by name or by
 * index. AddChild registers a child and, if it carries an IStackChild component, points that
 * component back to this stack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UGUIExt
{
    public class ViewStack : IDisposable
    {
        private List<GameObject> _list;

        public ViewStack()
        {
            _list = new List<GameObject>();
        }

        ~ViewStack()
        {
            Dispose();
        }

        public void Dispose()
        {
            if( _list != null )
            {
                _list.Clear();
            }
            _list = null;
        }

        public void AddChild(GameObject child)
        {
            _list.Add(child);
            IStackChild stackChild = child.GetComponent<IStackChild>();
            if (stackChild != null)
            {
                stackChild.parent = this;
            }
        }

        public void ChangeStack(string name)
        {
            for (int i=0; i<_list.Count; i++)
            {
                // The first child with a matching name wins; an unknown name changes nothing.
                if (_list[i].name == name)
                {
                    ChangeStack(i);
                    return;
                }
            }
        }

        public void ChangeStack(int index)
        {
            for (int i=0; i<_list.Count; i++)
            {
                // An out-of-range index deactivates every child; index 1 of three children leaves
                // only the second active.
                _list[i].SetActive( i == index );
            }
        }
    }
}

/*
 * Keeps a stack of Escape-key callbacks. Register appends a CancelItem with an increasing id, and
 * Update invokes only the most recently registered item when Escape goes down and CanCancel is
 * set. Items leave the list through UnRegister, called directly, through CancelItem.Release, or
 * automatically before their callback runs when autoRelease is set.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace QWLib
{
    public class CancelItem
    {
        public int id;
        public bool autoRelease;
        public System.Action func;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Release()
        {
            // Removes this item, matched by id, from the CancelManager singleton's list.
            MonoManagerBase<CancelManager, ICancelManager>.Instance.UnRegister(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Sort(CancelItem a, CancelItem b)
        {
            if (a.id == b.id) return 0;
            else if (a.id > b.id) return 1;
            else return -1;
        }
    }

    public class CancelManager : MonoManagerBase<CancelManager, ICancelManager>, ICancelManager
    {
        private int _index;
        private List<CancelItem> _listCancelItem = new List<CancelItem>();

        public bool CanCancel { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init()
        {
            base.Init();
            // Escape handling is on after Init; setting CanCancel to false suspends it without
            // dropping registrations.
            CanCancel = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Clear()
        {
            base.Clear();
            // _index is not reset, so ids stay distinct across Clear.
            _listCancelItem.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CancelItem Register(System.Action func, bool autoRelease = false)
        {
            // A null callback registers nothing and returns null, so callers check the result
            // before calling Release.
            if (func == null) return null;
            CancelItem cancelItem = new CancelItem();
            cancelItem.func = func;
            cancelItem.autoRelease = autoRelease;
            _listCancelItem.Add(cancelItem);
            // Post-increment gives the first item id 0, the next id 1, and so on.
            cancelItem.id = _index++;
            return cancelItem;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnRegister(CancelItem cancel)
        {
            if (cancel.IsNullOrDestroyed()) return;
            if (_listCancelItem.Count == 0) return;

            int length = _listCancelItem.Count;
            for (int i = 0; i < length; i++)
            {
                CancelItem item = _listCancelItem[i];
                if (item.IsNullOrDestroyed()) continue;
                // Matches by id rather than by reference and stops at the first match.
                if (item.id == cancel.id)
                {
                    _listCancelItem.Remove(item);
                    return;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Update()
        {
            if (CanCancel)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    if (_listCancelItem.Count == 0) return;

                    // Only the last item fires: with A (id 0) and B (id 1, autoRelease)
                    // registered, one press runs B and removes it, and the next press runs A,
                    // which stays registered and fires again on later presses.
                    CancelItem lastItem = _listCancelItem[_listCancelItem.Count - 1];
                    if (lastItem.IsNullOrDestroyed()) return;

                    if (lastItem.autoRelease)
                    {
                        // The item is removed before its callback runs, so a new item registered
                        // by the callback ends up on top.
                        UnRegister(lastItem);
                    }

                    if (lastItem.func.IsNullOrDestroyed()) return;

                    lastItem.func();
                }
            }
        }
    }
}

// Stand-in for UnityEngine.Coroutine: a routine started by MonoBehaviour.StartCoroutine, which the
// engine resumes as its yields ask: null (next frame), WaitForSeconds (scaled time),
// WaitForEndOfFrame (after OnGUI), another Coroutine (when that one ends), a nested IEnumerator
// (run in place), or any object with a public bool isDone property, such as WWW (when it is true).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// An object a coroutine can yield to wait until IsDone is true. WWW implements it; any other
    /// yielded object with a public bool isDone property works too (found by reflection).
    /// </summary>
    internal interface IAsyncYield
    {
        bool IsDone { get; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private enum Wait
        {
            NextFrame,
            Seconds,
            EndOfFrame,
            Child,
            UntilDone
        }

        private static readonly Dictionary<Type, PropertyInfo> IsDoneProperties = new Dictionary<Type, PropertyInfo>();

        internal readonly MonoBehaviour Owner;
        internal bool Done;

        private readonly Stack<IEnumerator> _routines = new Stack<IEnumerator>();
        private readonly List<Coroutine> _waiters = new List<Coroutine>();
        private Wait _wait;
        private int _readyFrame;
        private float _resumeTime;
        private object _waitObject;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            _routines.Push(routine);
        }

        /// <summary>Runs the routine on to its next yield (or its end) and records what it waits for.</summary>
        internal void Step()
        {
            while (!Done)
            {
                IEnumerator routine = _routines.Peek();
                bool moved;
                try
                {
                    moved = routine.MoveNext();
                }
                catch (Exception e)
                {
                    Finish();
                    Host.ReportException(e);
                    return;
                }
                if (Done)
                {
                    // Stopped from inside its own step.
                    return;
                }
                if (!moved)
                {
                    _routines.Pop();
                    if (_routines.Count == 0)
                    {
                        Finish();
                        return;
                    }
                    continue;
                }
                object yielded = routine.Current;
                IEnumerator nested = yielded as IEnumerator;
                if (nested != null)
                {
                    _routines.Push(nested);
                    continue;
                }
                SetWait(yielded);
                return;
            }
        }

        private void SetWait(object yielded)
        {
            _readyFrame = Time.frameCount + 1;
            _waitObject = null;
            Coroutine child = yielded as Coroutine;
            WaitForSeconds seconds = yielded as WaitForSeconds;
            if (seconds != null)
            {
                _wait = Wait.Seconds;
                _resumeTime = Time.time + seconds.Seconds;
            }
            else if (yielded is WaitForEndOfFrame)
            {
                _wait = Wait.EndOfFrame;
                _readyFrame = Host.CurrentPhase == Host.Phase.Updating ? Time.frameCount : Time.frameCount + 1;
            }
            else if (child != null && !child.Done)
            {
                _wait = Wait.Child;
                child._waiters.Add(this);
            }
            else if (yielded != null && !(yielded is YieldInstruction) && IsDoneProperty(yielded.GetType()) != null)
            {
                _wait = Wait.UntilDone;
                _waitObject = yielded;
            }
            else
            {
                _wait = Wait.NextFrame;
            }
        }

        /// <summary>Whether it should resume in this frame's coroutine pass (after Update).</summary>
        internal bool IsReadyAfterUpdate()
        {
            if (Done || Time.frameCount < _readyFrame)
            {
                return false;
            }
            switch (_wait)
            {
                case Wait.NextFrame:
                    return true;
                case Wait.Seconds:
                    return Time.time >= _resumeTime;
                case Wait.UntilDone:
                    return IsDone(_waitObject);
                default:
                    return false;
            }
        }

        /// <summary>Whether it should resume in this frame's end-of-frame pass (after OnGUI).</summary>
        internal bool IsReadyAtEndOfFrame()
        {
            return !Done && _wait == Wait.EndOfFrame && Time.frameCount >= _readyFrame;
        }

        /// <summary>Ends it without resuming anything that waits for it.</summary>
        internal void Stop()
        {
            Done = true;
            _waiters.Clear();
        }

        private void Finish()
        {
            Done = true;
            Coroutine[] waiters = _waiters.ToArray();
            _waiters.Clear();
            foreach (Coroutine waiter in waiters)
            {
                if (!waiter.Done)
                {
                    waiter.Step();
                }
            }
        }

        private static bool IsDone(object target)
        {
            IAsyncYield done = target as IAsyncYield;
            if (done != null)
            {
                return done.IsDone;
            }
            return (bool)IsDoneProperty(target.GetType()).GetValue(target, null);
        }

        private static PropertyInfo IsDoneProperty(Type type)
        {
            if (typeof(IAsyncYield).IsAssignableFrom(type))
            {
                return typeof(IAsyncYield).GetProperty("IsDone");
            }
            PropertyInfo property;
            if (!IsDoneProperties.TryGetValue(type, out property))
            {
                property = type.GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public);
                if (property != null && (property.PropertyType != typeof(bool) || !property.CanRead))
                {
                    property = null;
                }
                IsDoneProperties[type] = property;
            }
            return property;
        }
    }
}

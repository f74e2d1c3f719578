// Stand-in for iTween, the tweening library (pixelplacement): Hash, MoveTo, RotateAdd and Stop,
// with the keys and ease types the game passes. A tween is an iTween component on the moved
// object that advances in its Update.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad,
        easeOutQuad,
        linear
    }

    private enum TweenKind
    {
        MoveTo,
        RotateAdd
    }

    /// <summary>
    /// Every running tween, so that Stop can find them.
    /// </summary>
    private static readonly List<iTween> _tweens = new List<iTween>();

    private TweenKind _kind;
    private float _time;
    private EaseType _easeType;
    private bool _isLocal;
    private bool _ignoreTimeScale;
    private string _onComplete;
    private GameObject _onCompleteTarget;

    private Vector3 _from;
    private Vector3 _to;
    private Vector3 _amount;
    private Vector3 _rotated;

    private float _runningTime;
    private float _lastRealTime;
    private bool _finished;

    #region Public API

    /// <summary>
    /// Builds a Hashtable from key/value pairs: Hash("time", 1f, "islocal", true).
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }

        Hashtable hashTable = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length - 1; i += 2)
        {
            hashTable.Add(args[i], args[i + 1]);
        }
        return hashTable;
    }

    /// <summary>
    /// Moves the object to "position" (local when "islocal") over "time" seconds.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween._kind = TweenKind.MoveTo;
        tween._isLocal = args.Contains("islocal") && (bool)args["islocal"];
        tween._from = tween._isLocal ? target.transform.localPosition : target.transform.position;
        tween._to = (Vector3)args["position"];
        tween.Launch(args);
    }

    /// <summary>
    /// Turns the object by "amount" euler degrees (in its own space) over "time" seconds.
    /// </summary>
    public static void RotateAdd(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween._kind = TweenKind.RotateAdd;
        tween._amount = (Vector3)args["amount"];
        tween._rotated = Vector3.zero;
        tween.Launch(args);
    }

    /// <summary>
    /// Ends every running tween where it stands; no "oncomplete" is sent.
    /// </summary>
    public static void Stop()
    {
        foreach (iTween tween in _tweens.ToArray())
        {
            tween.Dispose();
        }
    }

    /// <summary>
    /// Ends the tweens running on the object where they stand; no "oncomplete" is sent.
    /// </summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in _tweens.ToArray())
        {
            if (tween.gameObject == target)
            {
                tween.Dispose();
            }
        }
    }

    #endregion

    #region Tween

    private void Launch(Hashtable args)
    {
        _time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        _easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        _ignoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
        _onComplete = args.Contains("oncomplete") ? (string)args["oncomplete"] : null;
        _onCompleteTarget = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
        _runningTime = 0f;
        _lastRealTime = Time.realtimeSinceStartup;
        _tweens.Add(this);
    }

    private void Update()
    {
        if (_finished)
        {
            return;
        }

        // Unscaled time keeps the tween running while the game is paused (timeScale 0).
        if (_ignoreTimeScale)
        {
            _runningTime += Time.realtimeSinceStartup - _lastRealTime;
            _lastRealTime = Time.realtimeSinceStartup;
        }
        else
        {
            _runningTime += Time.deltaTime;
        }

        float percentage = _time > 0f ? Mathf.Clamp01(_runningTime / _time) : 1f;
        Apply(percentage);

        if (percentage >= 1f)
        {
            Complete();
        }
    }

    private void Apply(float percentage)
    {
        switch (_kind)
        {
            case TweenKind.MoveTo:
                Vector3 position = new Vector3(
                    Ease(_from.x, _to.x, percentage),
                    Ease(_from.y, _to.y, percentage),
                    Ease(_from.z, _to.z, percentage));
                if (_isLocal)
                {
                    transform.localPosition = position;
                }
                else
                {
                    transform.position = position;
                }
                break;

            case TweenKind.RotateAdd:
                // Only the part not yet applied is added, so other rotations made meanwhile stay.
                Vector3 rotated = _amount * Ease(0f, 1f, percentage);
                transform.Rotate(rotated - _rotated);
                _rotated = rotated;
                break;
        }
    }

    private void Complete()
    {
        GameObject target = _onCompleteTarget;
        Dispose();
        if (!string.IsNullOrEmpty(_onComplete) && target != null)
        {
            target.SendMessage(_onComplete);
        }
    }

    private void Dispose()
    {
        _finished = true;
        _tweens.Remove(this);
        Destroy(this);
    }

    private void OnDestroy()
    {
        _finished = true;
        _tweens.Remove(this);
    }

    private float Ease(float start, float end, float value)
    {
        switch (_easeType)
        {
            case EaseType.easeInQuad:
                end -= start;
                return end * value * value + start;

            case EaseType.easeOutQuad:
                end -= start;
                return -end * value * (value - 2f) + start;

            default:
                return start + (end - start) * value;
        }
    }

    #endregion
}

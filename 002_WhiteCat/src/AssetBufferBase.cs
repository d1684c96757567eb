/*
 * Caches Unity assets by key, keeping one BufferCell per key that holds the asset and any work
 * waiting for it. The first GetAsset for a key creates the cell and calls the subclass's
 * LoadAsset. The load callback assigns the cell's Asset, which instantiates the asset under each
 * queued parent, runs every subscribed callback once, and clears both. Later requests for the same
 * key get the asset at once if it is loaded, or subscribe until it arrives. Subclasses supply
 * LoadAsset and may override how keys are made, which parents are accepted and how copies are
 * instantiated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class AssetBufferBase{

    /// <summary>
    /// One cached asset together with the work waiting for it: callbacks to run once it arrives,
    /// and parents to instantiate it under.
    /// </summary>
    protected class BufferCell
    {
        private AssetBufferBase _Buffer;
        private UnityEngine.Object _Asset;
        private Action<UnityEngine.Object> _LoadedFromBuffer;

        /// <summary>
        /// _Parent and _Instantiated are parallel lists, created together in FixedTo; entry i of
        /// one pairs with entry i of the other.
        /// </summary>
        private List<UnityEngine.Object> _Parent;
        private List<Action<UnityEngine.Object>> _Instantiated;

        public BufferCell(AssetBufferBase buffer)
        { 
            _Buffer = buffer;
        }

        public bool isEmpty { get { return _Asset == null; } }

        public UnityEngine.Object Asset
        {
            set 
            {
                // A loaded asset is never overwritten by another non-null one, but assigning null
                // is allowed and still runs the steps below.
                if (_Asset != null && value != null) 
                {
                    Debuger.LogWarning("[AssetMemoryData] _Asset is not null!");
                    return;
                }

                _Asset = value;

                // Queued instantiations replay only when both lists line up. Each parent gets one
                // Instantiate call with its merged callbacks; a null asset makes Instantiate
                // return null, so nothing is created.
                if (_Parent != null && _Instantiated != null)
                {
                    if (_Parent.Count == _Instantiated.Count && _Buffer != null)
                    {
                        for (int i = 0; i < _Parent.Count; ++i)
                        {
                            _Buffer.Instantiate(_Asset, _Parent[i], _Instantiated[i]);
                        }
                    }
                }
                if (_Parent != null)
                {
                    _Parent.Clear();
                    _Parent = null;
                }
                if (_Instantiated != null)
                {
                    _Instantiated.Clear();
                    _Instantiated = null;
                }
                // Subscribers run once with the new value, which is null after a failed load, and
                // are then dropped.
                if (_LoadedFromBuffer != null)
                {
                    _LoadedFromBuffer(_Asset);
                    _LoadedFromBuffer = null;
                }
            }
            get { return _Asset; }
        }

        public void Subscribe(Action<UnityEngine.Object> callback)
        {
            if (callback == null) {
                return;
            }
            if (_LoadedFromBuffer == null)
            {
                _LoadedFromBuffer = callback;
            }
            else
            {
                _LoadedFromBuffer += callback;
            }
        }

        /// <summary>
        /// Returns false only when the asset is not loaded yet and the request was queued. When the
        /// asset exists but Instantiate yields nothing, as with a null parent, it returns true
        /// without queuing.
        /// </summary>
        public bool FixedTo(UnityEngine.Object parent, Action<UnityEngine.Object> callback)
        {
            if (_Buffer != null && !_Buffer.Instantiate(_Asset, parent, callback))
            {
                if (_Asset == null) {
                    if (_Parent == null)
                    {
                        _Parent = new List<UnityEngine.Object>();
                        _Instantiated = new List<Action<UnityEngine.Object>>();
                    }

                    // A parent that is already queued keeps a single entry and its callbacks are
                    // combined, so two requests for one parent give one instance, with both
                    // callbacks called on it.
                    int index = _Parent.IndexOf(parent);
                    if (index != -1)
                    {
                        if (callback != null)
                        {
                            if (_Instantiated[index] != null)
                            {
                                _Instantiated[index] += callback;
                            }
                            else
                            {
                                _Instantiated[index] = callback;
                            }
                        }
                    }
                    else
                    {
                        _Parent.Add(parent);
                        _Instantiated.Add(callback);
                    }
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// The lists are emptied but kept, so a later FixedTo reuses them.
        /// </summary>
        public void Clear()
        {
            _Asset = null;
            _LoadedFromBuffer = null;

            if (_Parent != null)
            {
                _Parent.Clear();
            }

            if (_Instantiated != null)
            {
                _Instantiated.Clear();
            }
        }
    }

    /// <summary>
    /// Keyed by GenerateKey's result. A cell is added before its load starts, so a cell with a null
    /// asset is either still loading or failed.
    /// </summary>
    private Dictionary<string, BufferCell> _AssetMemoryData;

    protected abstract void LoadAsset(string name, Action<UnityEngine.Object> callback = null, bool isUrgent = false, bool insertTop = false);

    public AssetBufferBase()
    {
        _AssetMemoryData = new Dictionary<string, BufferCell>();
    }

    /// <summary>
    /// Returns null for an empty key, for an unknown key, or for a cell whose load has not
    /// finished.
    /// </summary>
    public UnityEngine.Object this[string value]
    {
        get
        {
            string key = GenerateKey(value);
            if (string.IsNullOrEmpty(key)) {
                return null;
            }

            if (_AssetMemoryData == null || !_AssetMemoryData.ContainsKey(key)) {
                
                return null;
            }

            return _AssetMemoryData[key].Asset;
        }
    }
    /// <summary>
    /// 清空加载失败的 缓存 以便后面重新加载一遍
    /// </summary>
    public void ClearErrorBuffer()
    {
        // Keys are collected first because a dictionary cannot change while it is enumerated.
        // Cells still loading are empty too and are removed; their load callback then finds no key
        // and drops its result.
        List<string> errName = new List<string>();
        foreach (KeyValuePair<string, BufferCell> buffer in _AssetMemoryData)
        {
            if (buffer.Value.isEmpty)
            {
                errName.Add(buffer.Key);
            }
        }
        foreach (string key in errName)
        {
            _AssetMemoryData[key].Clear();
            _AssetMemoryData.Remove(key);
        }
    }
    public void Clear()
    {
        foreach (BufferCell cell in _AssetMemoryData.Values)
        {
            cell.Clear();
        }

        _AssetMemoryData.Clear();
    }

    public int CacheCount
    {
        get { return _AssetMemoryData.Count; }
    }

    /// <summary>
    /// When TestParentType rejects the parent, nothing is requested and the callback never runs.
    /// </summary>
    public void GetAssetFor(string name, UnityEngine.Object parent, Action<UnityEngine.Object> callback = null, bool insertTop = false)
    {
        if (TestParentType(parent))
        {
            GetAsset(name, parent, callback, insertTop);
        }
    }

    public void GetAsset(string name, Action<UnityEngine.Object> callback = null, bool insertTop = false)
    {
        GetAsset(name, null, callback, insertTop);
    }

    private void GetAsset(string name, UnityEngine.Object parent, Action<UnityEngine.Object> callback = null, bool insertTop = false)
    {
        string key = GenerateKey(name);
        if (string.IsNullOrEmpty(key)) {
            return;
        }
        // The cell is added before LoadAsset, so any request that arrives during the load takes
        // the Subscribe path instead of loading again.
        if (!_AssetMemoryData.ContainsKey(key))
        {
            _AssetMemoryData.Add(key, new BufferCell(this));
            LoadAsset(name, delegate(UnityEngine.Object o)
            {
                // Clear or ClearErrorBuffer may have removed the cell during the load; then the
                // result and this callback are dropped. Setting Asset runs the subscribers and
                // queued instantiations before the first caller's callback.
                if (_AssetMemoryData.ContainsKey(key))
                {
                    _AssetMemoryData[key].Asset = o;

                    if (callback != null)
                    {
                        callback(o);
                    }
                }
            }, insertTop);
        }
        else if (callback != null)
        {
            if (_AssetMemoryData[key] != null && !_AssetMemoryData[key].isEmpty)
            {
                callback(_AssetMemoryData[key].Asset);
            }
            else
            {
                _AssetMemoryData[key].Subscribe(callback);
            }
        }

        // Runs on every request. While the asset is not loaded the parent is queued; an entry with
        // a null parent produces nothing later, because Instantiate returns null for it.
        _AssetMemoryData[key].FixedTo(parent, callback);
    }

    protected virtual string GenerateKey(string fileName)
    {
        return fileName;
    }

    /// <summary>
    /// Only a GameObject passes, which Instantiate relies on when it casts the parent.
    /// </summary>
    protected virtual bool TestParentType(UnityEngine.Object value)
    {
        return (value as GameObject) != null;
    }

    /// <summary>
    /// Returns null without calling the callback when the asset or the parent is null; FixedTo
    /// treats a null result as not done.
    /// </summary>
    protected virtual UnityEngine.Object Instantiate(UnityEngine.Object data, UnityEngine.Object parent, Action<UnityEngine.Object> callback)
    {
        if (data == null || parent == null) 
        {
            return null;
        }
        GameObject go = Helper.Instantiate(data, (parent as GameObject).transform);
        if (go != null && callback != null) 
        {
            callback(go);
        }
        return go;
    }
}

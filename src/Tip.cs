/*
 * Shows hover tips for registered GameObjects through one shared pair of timers and one renderer
 * instance per tip prefab. SetTip records the data and renderer for a target and hooks its
 * rollover, rollout, disable and destroy callbacks on first registration. Rolling over a target
 * makes it current and restarts both timers; the open timer's handler opens that target's renderer
 * with its data, and the close timer's handler closes it. Rolling out, disabling or removing the
 * current target closes its tip and resets the timers. Destroying a target unregisters it.
 */
using Libs.Managers;
using Libs.Res;
using Libs.Threads;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UGUIExt
{
    /// <summary>
    /// 通用描述管理类,与TipDataHandle等配合使用
    /// </summary>
    public class Tip
    {
        /// <summary>
        /// 鼠标停留在目标上"Ticker_Open"毫秒时触发Tip打开，"Ticker_Close"毫秒时触发Tip关闭
        /// </summary>
        public static int Ticker_Open = 600;

        /// <summary>
        /// Both delays are read only when SetTip first creates the timers, so changing them later
        /// has no effect.
        /// </summary>
        public static int Ticker_Close = 5600;

        /// <summary>
        /// Shared by all targets, so only the most recently rolled-over target can have a pending
        /// open or close.
        /// </summary>
        private static ThreadTimer _openTicker;

        private static ThreadTimer _closeTicker;

        private static GameObject _currentGo;

        /// <summary>
        /// 描述与预置件映射
        /// </summary>
        private static Dictionary<string, AbstractTipRender> _prefabMap = new Dictionary<string, AbstractTipRender>();

        /// <summary>
        /// 描述数据
        /// </summary>
        private static Dictionary<GameObject, object> _dataMap = new Dictionary<GameObject, object>();

        /// <summary>
        /// 描述与预置体关系，通过预置体进行绘制
        /// </summary>
        private static Dictionary<GameObject, AbstractTipRender> _renderMap = new Dictionary<GameObject, AbstractTipRender>();

        /// <summary>
        ///设置TAG
        /// </summary>
        /// <param name="go"></param>
        /// <param name="data"></param>
        public static void SetTip(GameObject go, object data, string tipPrefab)
        {
            // Timers are created on the first SetTip and reused afterwards.
            if (_openTicker == null)
            {
                _openTicker = new ThreadTimer(Ticker_Open, 1, 1);
                _openTicker.onTicker += __onOpenTip;
            }

            if (_closeTicker == null)
            {
                _closeTicker = new ThreadTimer(Ticker_Close, 1, 1);
                _closeTicker.onTicker += __onCloseTip;
            }

            AbstractTipRender view;
            // One renderer instance per prefab name is created, kept across scene loads and shared
            // by every target that uses that prefab.
            if (!_prefabMap.TryGetValue(tipPrefab, out view))
            {
                view = AssetBundleManager.InstantiateComponent<AbstractTipRender>(tipPrefab, true);
                GameObject.DontDestroyOnLoad(view.gameObject);
                _prefabMap[tipPrefab] = view;
            }

            //绑定事件 
            if (!_dataMap.ContainsKey(go))
            {
                // Subscribing only when the target is not yet registered avoids duplicate handlers
                // when SetTip is called again to update its data or prefab.
                EventCallBack.Get(go).onRollover += __onRollover;
                EventCallBack.Get(go).onRollout += __onRollout;
                EventCallBack.Get(go).onDisable += __onDisable;
                EventCallBack.Get(go).onDestroy += __onDestroy;
            }

            //字典处理，已有数据则刷新数据
            _dataMap[go] = data;

            _renderMap[go] = view;
        }

        public static void RemoveTip(GameObject go)
        {
            // Closing and resetting only when the target is current leaves another target's open
            // tip alone.
            if (_currentGo == go)
            {
                if (_renderMap.ContainsKey(go) == true)
                {
                    _renderMap[go].Close();
                }
                _openTicker.Reset();
                _closeTicker.Reset();
                _currentGo = null;
            }
            if (_dataMap.ContainsKey(go))
            {
                EventCallBack.Get(go).onRollover -= __onRollover;
                EventCallBack.Get(go).onRollout -= __onRollout;
                EventCallBack.Get(go).onDisable -= __onDisable;
                EventCallBack.Get(go).onDestroy -= __onDestroy;

                _dataMap.Remove(go);
                _renderMap.Remove(go);
            }
        }

        private static void __onRollover(GameObject go, BaseEventData evtData)
        {
            _currentGo = go;
            _openTicker.Reset();
            _openTicker.Start();
            // Both timers start from the same rollover, so a tip shown after Ticker_Open is closed
            // after Ticker_Close unless the pointer leaves first.
            _closeTicker.Reset();
            _closeTicker.Start();
        }

        private static void __onOpenTip(ThreadTimer ticker)
        {
            if (_currentGo != null && _dataMap.ContainsKey(_currentGo))
            {
                _renderMap[_currentGo].Open(_currentGo, _dataMap[_currentGo]);
            }
            _openTicker.Reset();
        }

        private static void __onCloseTip(ThreadTimer ticker)
        {
            if (_currentGo != null && _dataMap.ContainsKey(_currentGo))
            {
                _renderMap[_currentGo].Close();
            }
            _closeTicker.Reset();
        }

        private static void __onRollout(GameObject go, BaseEventData evtData)
        {
            if (go == _currentGo && _dataMap.ContainsKey(go))
            {
                _renderMap[_currentGo].Close();
                _openTicker.Reset();
                _closeTicker.Reset();
                _currentGo = null;
            }
        }

        private static void __onDisable(GameObject go)
        {
            if (go == _currentGo && _dataMap.ContainsKey(go))
            {
                _renderMap[go].Close();
                _openTicker.Reset();
                _closeTicker.Reset();
                _currentGo = null;
            }
        }

        private static void __onDestroy(GameObject go)
        {
            RemoveTip(go);
        }
    }
}

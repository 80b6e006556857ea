/*
 * Base for services that keep reusable worker objects of one type in a locked pool. Proceed takes
 * an idle object from the pool, or has the subclass build one through CreateItem. It runs the
 * caller's action on the object, then returns the object to the pool even if the action throws. An
 * object is thus held by one caller at a time, and the pool grows only while all existing objects
 * are in use.
 */
using C2Common.LogFile;
using Common;
using ER.Configuration;
using ER.Shared.Text.Rsf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ER.Engine.Processor.Services
{
    internal abstract class CServiceObjectsPool<T> : IService
    {
        private object m_syncRoot = new object();

        /// <summary>
        /// Holds only idle objects; an object is removed while a caller uses it.
        /// </summary>
        private HashSet<T> m_pool = new HashSet<T>();
        private string m_strHostedTypeName = typeof(T).ToString();

        protected CServiceObjectsPool()
        {
        }

        protected void Proceed(IC2LogFile2 logFile, Action<T> action)
        {
            T item = default(T);

            try
            {
                item = FindObjectInPool();

                // FindObjectInPool returns default(T) when the pool is empty, which is null for
                // reference types.
                if (item == null)
                {
                    logFile.LogInfoMessage(string.Format("Objects pool creating new item '{0}'", m_strHostedTypeName));
                    item = CreateItem(logFile);
                }
                else
                {
                    logFile.LogInfoMessage(string.Format("Objects pool reusing item '{0}'", m_strHostedTypeName));
                }


                action(item);
            }
            finally
            {
                // Runs in finally, so the object goes back to the pool even when the action
                // throws.
                AddObjectToPool(item);
            }
        }

        protected abstract T CreateItem(IC2LogFile2 logFile);

        private T FindObjectInPool()
        {
            lock (m_syncRoot)
            {
                if (m_pool.Count > 0)
                {
                    // Takes whichever element the set enumerates first; which object is reused
                    // carries no meaning.
                    T item = m_pool.ElementAt(0);
                    m_pool.Remove(item);
                    return item;
                }
                return default(T);
            }
        }

        private void AddObjectToPool(T item)
        {
            lock (m_syncRoot)
            {
                m_pool.Add(item);
            }
        }

        public void Create(IServicesContainer parentContainer)
        { }

        public bool KillAfterSettingsChange { get { return true; } }


        /// <summary>
        /// Leaves pooled objects in place.
        /// </summary>
        public void Reset()
        {
        }
    }
}

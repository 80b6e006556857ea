/*
 * Repeatedly checks a list of observed directory objects, using one domain PrincipalContext per
 * pass, and reports the changed ones in a single batch to the OnChanges delegate. The list is
 * replaced wholesale by whatever FeederObserved returns whenever ChangeListObservableObjects is
 * called. The settings updater makes that call after new rules arrive.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using C2Common;
using C2Common.Patterns;
using ER.Engine.Properties;
using C2Common.LogFile;

namespace ER.Engine.Settings
{
    class CThreadEmailAddressesActualizer : C2WorkerThreadBase
	{
		#region Constructors

        public CThreadEmailAddressesActualizer()
			: base(ActualizeCheckFrequency)
        {
            ObservedObjects = new List<CADObjectToObeservate>();
        }

        #endregion

        #region Properties

        internal List<CADObjectToObeservate> ObservedObjects
        {
            get;
            private set;
        }

        public Action<IEnumerable<CADObjectToObeservate>> OnChanges
        {
            get;
            set;
        }

        public Func<List<CADObjectToObeservate>> FeederObserved
        {
            get;
            set;
        }
        #endregion

        #region Methods

        #region public

        public void ChangeListObservableObjects()
        {
            if (FeederObserved == null) return;
            // The count logged is that of the list being replaced, not the new one.
            CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("Changing list of observed objects (count: {0}).", ObservedObjects.Count));  
            ObservedObjects = FeederObserved();
        }
        #endregion

        #region internal
        /// <summary>
        /// A non-positive setting falls back to 3,600,000 ms; unlike the license intervals, there
        /// is no upper cap.
        /// </summary>
        private static int ActualizeCheckFrequency
		{
			get
			{
				int iResult = (int)(Properties.Settings.Default.FrequencyActualizeEmailAddressMS);

				if (0 >= iResult)
					iResult = 3600000; //1h
				
				return iResult;
			}
		}

		protected override bool OnThreadLoop()
        {
			// This check also covers the case where FeederObserved returned null.
			if (ObservedObjects == null || ObservedObjects.Count == 0) return true;

			var listChanges = new List<CADObjectToObeservate>();

			try
			{
				CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("Start checking data for {0} obeserved objects.", ObservedObjects.Count));

				using (var pc = new PrincipalContext(ContextType.Domain))
				{
					CADObjectToObeservate changedADOBject;
					// foreach reads ObservedObjects once, so a replacement made during a pass only
					// affects the next pass.
					foreach (var objToObserve in ObservedObjects)
					{
						changedADOBject = objToObserve.GetNewObjectIfChange(pc);
						// Unchanged objects give null; only non-null results are collected.
						if (null != changedADOBject)
							listChanges.Add(changedADOBject);
					}
				}

				// Changes are reported only when OnChanges is set; otherwise they are discarded.
				if (listChanges.Count > 0 && OnChanges != null)
				{					
					OnChanges(listChanges);					
				}
			}
			catch (Exception ex)
			{
				CSingletonT<CEngineState>.Instance.LogFile.LogException(ex, "Exception occured during email addresses checking.");
			}
			return true;
        }

		#endregion
        #endregion
    }
}

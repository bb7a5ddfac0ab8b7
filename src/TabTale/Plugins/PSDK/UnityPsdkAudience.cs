/*
 * Implements the audience service with fixed answers: setup always succeeds, the birth year is
 * ignored, age is always zero and the audience mode is always children.
 */
using System;
using UnityEngine;
using TabTale.Plugins.Ads;


namespace TabTale.Plugins.PSDK{
	public class UnityPsdkAudience : IPsdkAudience, IPsdkService
	{
		public bool Setup(){
			return true;
		}
		
		public IPsdkAudience GetImplementation(){
			return this;
		}
		
		public void SetBirthYear (Int32 birthYear)
		{
		}

		public int GetAge ()
		{
			return 0;
		}

		public PSDKAudienceMode GetAudienceMode ()
		{
			return PSDKAudienceMode.CHILDREN;
		}		
		
		public void psdkStartedEvent(){}
	}
	

}

/*
 * Holds an organization's GUID string and name. Both stay null when OrganizationInfoLoader finds
 * nothing.
 */
using System;

namespace Engine.Common
{
	public class OrganizationInfo
	{
		public string Guid{get;set;}
		public string Name{get;set;}
	}
}

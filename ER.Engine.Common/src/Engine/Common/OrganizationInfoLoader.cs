/*
 * Reads the organization's GUID and common name from Active Directory. Proceed asks RootDSE for
 * the configuration naming context, then searches that whole subtree for objects of class
 * msExchOrganizationContainer. It copies objectGUID and cn from each result into a single
 * OrganizationInfo. Failures are logged through the injected log and not thrown, so callers get an
 * object back, with null fields when nothing was found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.DirectoryServices;

using C2Common.LogFile;
using C2Common.AD;

namespace Engine.Common
{
 public class OrganizationInfoLoader
 {
  IC2LogFile2 m_log;

  public OrganizationInfoLoader(IC2LogFile2 log)
  {
   m_log = log;
  }

  public OrganizationInfo Proceed()
  {
   OrganizationInfo info = new OrganizationInfo();

   try
   {
    string strPath = GetConfigurationPath("configurationNamingContext");

    using (DirectorySearcher searcher = new DirectorySearcher(new DirectoryEntry(CAdsPath.Resolve("LDAP://" + strPath))))
    {
     searcher.SearchScope = SearchScope.Subtree;
     searcher.CacheResults = false;
     searcher.PropertiesToLoad.Add(EnumLdapPropertyNames.distinguishedName.ToString());
     searcher.PropertiesToLoad.Add(EnumLdapPropertyNames.objectGUID.ToString());
     searcher.PropertiesToLoad.Add(EnumLdapPropertyNames.cn.ToString());

     // A non-zero PageSize makes the search paged, 100 entries per page, so large result sets are
     // fetched page by page instead of stopping at the server's size limit.
     searcher.PageSize = 100;

     string strFilter =
      "(&(objectClass=msExchOrganizationContainer))";

     searcher.Filter = strFilter;

     using (SearchResultCollection results = searcher.FindAll())
     {
      // An empty search is logged as an error and returns the blank info rather than throwing.
      if (results == null || results.Count < 1)
      {
       m_log.LogErrorMessage("Couldn't load organization info. Result contains no elements.");
       return info;
      }

      SearchResult[] buffer = new SearchResult[results.Count];
      results.CopyTo(buffer, 0);
      // With several containers, each one overwrites the fields, so the last result wins. A result
      // lacking cn or objectGUID leaves the earlier value in place.
      foreach (var result in buffer)
      {
       if (!string.IsNullOrEmpty(result.Path))
       {
        var GUIDs = result.Properties[EnumLdapPropertyNames.objectGUID.ToString()];
        if (GUIDs.Count > 0)
        {
         // objectGUID is raw bytes (CSearchResult reads them again where Mono's provider gave
         // text), so it is turned into a Guid before being stored as its string form.
         Guid guid = new Guid(new CSearchResult(result).GetPropertyValue<byte[]>(EnumLdapPropertyNames.objectGUID));         
         info.Guid = guid.ToString();
        }

        var names = result.Properties[EnumLdapPropertyNames.cn.ToString()];
        if (names.Count > 0)
        {
         // Only the first cn value is used.
         info.Name = names[0].ToString();           
        }
       }
      }//foreach (SearchResult result in results)
     }//using (SearchResultCollection results = searcher.FindAll())
    }

   }
   catch (Exception e)
   {
    m_log.LogException(e, "Error occured during organizaion info loading.");
   }

   return info;
  } //public OrganizationInfo Proceed()

  /// <summary>
  /// Returns null when the attribute is absent or not a string, since "as string" yields null for
  /// both.
  /// </summary>
  private string GetConfigurationPath(string strContext)
  {
   using (DirectoryEntry rootDse = new DirectoryEntry(CAdsPath.Resolve("LDAP://RootDSE")))
   {
    return rootDse.Properties[strContext].Value as string;
   }
  }
 }

}

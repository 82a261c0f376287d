using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using Oca.Occ;
using Oca.Occ.DataTypes.Framework;

namespace Ixdalin.Omneo.MelriRia.Business.Services
{
  /// <summary>
  /// Stores a list of active connections
  /// </summary>
  [Serializable]
  public class ActiveConnections
  {
    private List<SingleConnection> m_singleConnections = new List<SingleConnection>();
    public List<SingleConnection> Connections
    {
      // Returns the live list, not a copy; callers that add through it bypass the duplicate and
      // null checks of AddConnection.
      get { return m_singleConnections; }
      set { m_singleConnections = value; }
    }

    #region +++ loader / saver etc. +++
    /// <summary>
    /// Returns null when the file is missing, unreadable or not valid XML for this type; callers
    /// must treat null as "nothing loaded" rather than an empty set.
    /// </summary>
    public static ActiveConnections Load(string fileName)
    {
      ActiveConnections deserializedObject = null;
      FileStream fs = null;
      try
      {
        fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
        XmlSerializer xs = new XmlSerializer(typeof(ActiveConnections));

        ActiveConnections o = (ActiveConnections)xs.Deserialize(fs);
        if (null != o)
        {
          // Entries are re-added one by one so that null and duplicate connections present in the
          // file are dropped.
          deserializedObject = new ActiveConnections();
          foreach (SingleConnection sc in o.Connections)
          {
            deserializedObject.AddConnection(sc);
          }
        }
      }
      catch (FileNotFoundException)
      {
      }
      catch (DirectoryNotFoundException)
      {
      }
      catch (System.IO.PathTooLongException)
      {
      }
      catch (ArgumentException)
      {
      }
      catch (InvalidOperationException)
      {
      }
      catch (System.Security.SecurityException)
      {
      }
      catch (UnauthorizedAccessException)
      {
      }
      catch (System.IO.IOException)
      {
      }
      finally
      {
        if (null != fs)
        {
          fs.Close();
          fs = null;
        }
      }
      return deserializedObject;
    }


    /// <summary>
    /// Returns false instead of throwing on path, access or IO failure. FileMode.Create truncates
    /// an existing file, so a failed serialize can leave it partly written.
    /// </summary>
    public bool Store(string fileName)
    {
      bool success = false;
      FileStream fs = null;
      try
      {
        fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
        XmlSerializer xs = new XmlSerializer(typeof(ActiveConnections));

        xs.Serialize(fs, this);
        success = true;
      }
      catch (DirectoryNotFoundException)
      {
      }
      catch (PathTooLongException)
      {
      }
      catch (ArgumentException)
      {
      }
      catch (System.Security.SecurityException)
      {
      }
      catch (UnauthorizedAccessException)
      {
      }
      catch (System.IO.IOException)
      {
      }
      finally
      {
        if (null != fs)
        {
          fs.Close();
          fs = null;
        }
      }
      return success;
    }
    #endregion +++ loader / saver etc. +++


    #region +++ container handling +++
    /// <summary>
    /// Add a connection to the list if and only if this connection is not
    /// already in the list and the parameter is not null.
    /// </summary>
    /// <param name="sc">the 'new' connection</param>
    public void AddConnection(SingleConnection sc)
    {
      // Duplicate detection relies on SingleConnection.Equals, so two entries differing only in a
      // field that Equals ignores count as the same.
      if (null != sc && !m_singleConnections.Contains(sc))
      {
        m_singleConnections.Add(sc);
      }
    }

    /// <summary>
    /// Removes a connection if the parameter is not null.
    /// </summary>
    /// <param name="sc">the connection</param>
    public void RemoveConnection(SingleConnection sc)
    {
      if (null != sc)
      {
        m_singleConnections.Remove(sc);
      }
    }


    /// <summary>
    /// Determine the intersection of the two input lists. It will
    /// return a list containing all identic entries. No conductor
    /// overlapping will be checked.
    /// </summary>
    /// <param name="listA">list to intersect</param>
    /// <param name="listB">other list to intersect</param>
    /// <param name="listAa">input listA without intersection</param>
    /// <param name="listBb">input listB without intersection</param>
    /// <param name="interSection">the intersection of the to list</param>
    /// <exception cref="System.ArgumentNullException">In case any of the two lists is null</exception>
    public static void DetermineIntersection(ActiveConnections listA, ActiveConnections listB, out ActiveConnections listAa, out ActiveConnections listBb,
      out ActiveConnections interSection)
    {
      if (null == listA)
      {
        throw new ArgumentNullException("listA");
      }

      if (null == listB)
      {
        throw new ArgumentNullException("listB");
      }

      // create copy of lists
      ActiveConnections localListA = new ActiveConnections();
      localListA.Connections = new List<SingleConnection>(listA.Connections);

      ActiveConnections localListB = new ActiveConnections();
      localListB.Connections = new List<SingleConnection>(listB.Connections);

      // find identical ones within both lists
      ActiveConnections intersection = new ActiveConnections();
      foreach (SingleConnection sc in localListA.Connections)
      {
        // List.Contains makes this quadratic in the list sizes.
        if (localListB.Connections.Contains(sc))
        {
          intersection.AddConnection(sc);
        }
      }

      // removed those intersections in the entries
      foreach (SingleConnection sc in intersection.Connections)
      {
        // Remove deletes only the first equal entry, so a duplicate left in a list set directly
        // through Connections stays behind.
        localListA.Connections.Remove(sc);
        localListB.Connections.Remove(sc);
      }

      listAa = localListA;
      listBb = localListB;
      interSection = intersection;
    }

    #endregion +++ container handling +++


    public override string ToString()
    {
      // Each connection is formatted through SingleConnection.ToString.
      return String.Join(",", m_singleConnections);
    }
  }
}

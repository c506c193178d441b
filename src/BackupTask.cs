namespace Jarf
{
  using System;
  using System.Collections.Generic;
  using System.Xml;
  using System.Globalization;

  /// <summary>
  /// Holds one backup job and converts it to and from the children and attributes of a single XML
  /// element.
  /// </summary>
  public class BackupTask
  {
    List<string> _exclusions = new List<string>();

    #region Properties

    public string Guid
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets or sets the path to the source.
    /// </summary>
    public string Source
    {
      get;
      set;
    }

    /// <summary>
    /// Gets a list of file or folder exclusion specifications.
    /// </summary>
    public List<string> Exclusions
    {
      get
      {
        return _exclusions;
      }
    }

    /// <summary>
    /// Gets or sets the path to the destination. Can be a network path.
    /// If you want to use a remote host via rsync’s server mode, start the string with "rsync://", e.g. "rsync://example.net/".
    /// </summary>
    public string Destination
    {
      get;
      set;
    }

    /// <summary>
    /// Gets a value indicating whether the destination path points to an rsync server (if it starts with "rsync://").
    /// </summary>
    public bool DestinationIsServer
    {
      get
      {
        // This throws if Destination is null.
        return Destination.StartsWith("rsync://", StringComparison.CurrentCultureIgnoreCase);
      }
    }

    /// <summary>
    /// Gets or sets the password for a backup to an rsync server ("rsync://").
    /// </summary>
    public string Password
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets a value indicating whether files that exist on the destination but not on the source should be deleted.
    /// </summary>
    public bool DeleteExtraneousFiles
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets a value indicating whether files that are newer on the destination than on the source should be overwritten.
    /// </summary>
    public bool OverwriteNewerFiles
    {
      get;
      set;
    }

    public DateTime? LastBackup
    {
      get;
      set;
    }

    #endregion

    public BackupTask()
    {
      // Every new task gets a fresh identifier, and Deserialize replaces it with the stored one.
      Guid = System.Guid.NewGuid().ToString();
    }

    public void Serialize(XmlNode taskNode)
    {
      if (taskNode == null)
        throw new ArgumentNullException("taskNode");

      // The node is expected to be empty and attached to a document, because all data is appended
      // to it.
      XmlDocument document = taskNode.OwnerDocument;

      XmlAttribute guidAttribute = document.CreateAttribute("guid");
      guidAttribute.Value = Guid;
      taskNode.Attributes.Append(guidAttribute);

      XmlElement node = document.CreateElement("source");
      node.InnerText = Source;
      taskNode.AppendChild(node);

      // The exclusions element is left out when the list is empty. Deserialize treats a missing
      // element as an empty list.
      if (Exclusions.Count > 0)
      {
        XmlElement exclusionsNode = document.CreateElement("exclusions");
        taskNode.AppendChild(exclusionsNode);
        foreach (string exclusion in Exclusions)
        {
          XmlElement itemNode = document.CreateElement("item");
          itemNode.InnerText = exclusion;
          exclusionsNode.AppendChild(itemNode);
        }
      }

      node = document.CreateElement("destination");
      node.InnerText = Destination;
      taskNode.AppendChild(node);

      // Nothing is written for a null or empty password, so a loaded task then has a null
      // Password.
      if (!string.IsNullOrEmpty(Password))
      {
        node = document.CreateElement("password");
        node.InnerText = Password;
        taskNode.AppendChild(node);
      }

      node = document.CreateElement("deleteExtraneousFiles");
      // bool.ToString writes "True" or "False", and bool.Parse reads these back.
      node.InnerText = DeleteExtraneousFiles.ToString();
      taskNode.AppendChild(node);

      node = document.CreateElement("overwriteNewerFiles");
      node.InnerText = OverwriteNewerFiles.ToString();
      taskNode.AppendChild(node);

      if (LastBackup != null)
      {
        node = document.CreateElement("lastBackup");
        // The trailing "Z" is "Coordinated Universal Time", which makes it a [neutral] UniversalTime
        node.InnerText = LastBackup.Value.ToUniversalTime().ToString("u");
        taskNode.AppendChild(node);
      }
    }

    public static BackupTask Deserialize(XmlNode taskNode)
    {
      if (taskNode == null)
        throw new ArgumentNullException("taskNode");

      BackupTask task = new BackupTask();

      // A missing guid attribute or a missing source, destination, deleteExtraneousFiles or
      // overwriteNewerFiles element makes loading throw.
      task.Guid = taskNode.Attributes["guid"].Value;

      task.Source = taskNode.SelectSingleNode("source").InnerText;

      XmlNode node = taskNode.SelectSingleNode("exclusions");
      if (node != null)
      {
        XmlNodeList itemNodes = node.SelectNodes("item");
        foreach (XmlNode itemNode in itemNodes)
          task.Exclusions.Add(itemNode.InnerText);
      }

      task.Destination = taskNode.SelectSingleNode("destination").InnerText;

      node = taskNode.SelectSingleNode("password");
      if (node != null)
        task.Password = node.InnerText;

      node = taskNode.SelectSingleNode("deleteExtraneousFiles");
      task.DeleteExtraneousFiles = bool.Parse(node.InnerText);

      node = taskNode.SelectSingleNode("overwriteNewerFiles");
      task.OverwriteNewerFiles = bool.Parse(node.InnerText);

      node = taskNode.SelectSingleNode("lastBackup");
      if (node != null)
        task.LastBackup = DateTime.ParseExact(node.InnerText, "u", CultureInfo.InvariantCulture).ToLocalTime();

      return task;
    }
  }
}

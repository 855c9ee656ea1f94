/*
 * Holds per-user code-generation settings as a lazily created singleton, persisted as JSON under
 * the roaming application-data folder. On first access, Instance creates the settings and
 * user-config directories if they are absent. It then either loads the settings file or, when no
 * file exists, applies defaults and writes them out. Callers change fields on Instance and call
 * SaveConfig to write back whatever _instance holds.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DBCodeBuilder.CodeGeneration;
using DBCodeBuilder.Core.Enum;
using Newtonsoft.Json;

namespace DBCodeBuilder.Core.Classes
{
  public class SessionInfo
  {
    #region Variables

    public static string ConfigDirPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\DbCodeBuilder\\UserConfig";

    private static string SettingsDirPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\DbCodeBuilder";
    private static string SettingsFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\DbCodeBuilder\\Settings.config";

    private static SessionInfo _instance;
    public string UserName;
    public Orm OrmCodeGeneration;
    public SaveMode FileSaveMode;
    public string SaveFolder;
    public Boolean GenerateDBMSOutput;
    public SaveAction SaveAction;
    public MapGenSettings MapGenSettings;

    #endregion

    #region Functions

    public SessionInfo()
    {
      // When the deserializer builds the object through this constructor, MapGenSettings stays
      // non-null even if the JSON omits it.
      MapGenSettings = new MapGenSettings();
    }
    private void DefaultConfig()
    {
      GenerateDBMSOutput = false;
      OrmCodeGeneration = Orm.NHibernate;
      SaveAction = SaveAction.Overwrite;
      FileSaveMode = SaveMode.DistinctFile;
      SaveFolder = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "\\Code";
      MapGenSettings = new MapGenSettings()
      {
        GenereteDomainEqualityComparer = false,
        GeneretePartialDomain = false
      };
    }

    private static void LoadConfig()
    {
      // Replaces the object that Instance just constructed with a freshly deserialized one.
      _instance = JsonConvert.DeserializeObject<SessionInfo>(File.ReadAllText(SettingsFilePath));
    }

    private static void InitConfig()
    {
      // Runs only when no settings file existed; UserName is left null here.
      _instance.DefaultConfig();
      SaveConfig();
    }
    public static void SaveConfig()
    {
      File.WriteAllText(SettingsFilePath, JsonConvert.SerializeObject(_instance));
    }
    #endregion

    #region Singleton

    public static SessionInfo Instance
    {
      get
      {
        if (_instance == null)
        {
          // Assigned before the file check so that InitConfig has an object to fill and SaveConfig
          // has one to write.
          _instance = new SessionInfo();
          if (!Directory.Exists(SettingsDirPath))
            Directory.CreateDirectory(SettingsDirPath);
          if (!Directory.Exists(ConfigDirPath))
            Directory.CreateDirectory(ConfigDirPath);
          if (!File.Exists(SettingsFilePath))
            InitConfig();
          else
            LoadConfig();
        }
        return _instance;
      }
    }

    #endregion
  }
}

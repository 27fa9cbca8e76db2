using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;
using System.Xml;
using System.IO;

public class ProfileManager : MonoBehaviour
{
    private static ProfileManager instance;


    private List<PlayerProfile> playerProfiles;
    private PlayerProfile activeProfile;


    private ProfileManager() { }


    public static ProfileManager Instance
    {
        get { return instance; }
    }


    public int ProfileCount
    {
        get { return playerProfiles == null ? 0 : playerProfiles.Count; }
    }

    /// <summary>
    /// A second copy destroys its own GameObject but still runs the list reset below, so the kept
    /// instance's list is untouched only because this runs on the duplicate.
    /// </summary>
    private void Awake()
    {
        if (instance != null)
        {
            if (instance != this)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        // Starts empty; profiles appear only after LoadProfiles or CreateProfile.
        playerProfiles = new List<PlayerProfile>();
    }


    public void LoadProfiles()
    {
        string persistentDataPath = Application.persistentDataPath;
        string profilesDir = Path.Combine(persistentDataPath, "Profiles");

        // Create profile directory if it doesnt exist
        if (!Directory.Exists(profilesDir))
        {
            Directory.CreateDirectory(profilesDir);
        }


        // Only files ending in ".profile.xml" count as profiles, matching the name CreateProfile
        // writes.
        string[] profilesPath = Directory.GetFiles(profilesDir, "*.profile.xml");

        // Clear profiles if any were stored
        if (playerProfiles == null)
        {
            playerProfiles = new List<PlayerProfile>();
        }
        else
        {
            // Reloading replaces the list, so every earlier PlayerProfile is dropped, including
            // references held in activeProfile's old list entry.
            playerProfiles.Clear();
        }

        // Create a PlayerProfile for each file
        for (int i = 0; i < profilesPath.Length; i++)
        {
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // CloseInput lets reader.Close also close the FileStream so the file is not left
            // locked.
            readerSettings.CloseInput = true;
            XmlReader reader = XmlReader.Create(new FileStream(profilesPath[i], FileMode.Open), readerSettings);
            PlayerProfile profile = new PlayerProfile();

            // Read in the profile name
            string profileName = reader.ReadElementString("Name");

            profile.Name = profileName;
            profile.Path = profilesPath[i];

            playerProfiles.Add(profile);

            reader.Close();
        }
    }


    /// <summary>
    /// Returns 0 on success, or a nonzero code naming the first rule broken; checks run in order,
    /// so an empty name reports 1 before any file work.
    /// </summary>
    public int CreateProfile(string profileName)
    {
        // Don't allow a name where length == 0
        if (profileName.Length == 0)
        {
            return 1; // 1 - NO_NAME_ENTERED
        }


        // Don't allow names longer than 32 chars
        if (profileName.Length > 32)
        {
            return 4; // 4 - NAME_TOO_LONG
        }


        // Get persistent data path + profile dir path
        string persistentDataPath = Application.persistentDataPath;
        string profileDir = Path.Combine(persistentDataPath, "Profiles");


        // Create profiles path if it does not exist
        if (!Directory.Exists(profileDir))
        {
            Directory.CreateDirectory(profileDir);
        }


        // Path of profile file to create
        string profilePath = Path.Combine(profileDir, profileName + ".profile.xml");


        // Don't allow creation of profile if a profile of the same name has already been created
        if (File.Exists(profilePath))
        {
            // Covers files on disk that were never loaded into the list.
            return 2; // 2 - ALREADY_EXISTS
        }
        
        
        // Iterate through loaded profiles, if a profile of the same name is found, dont create another
        if (ProfileOfNameLoaded(profileName))
        {
            // Covers loaded profiles whose file has since gone missing.
            return 3; // 3 - ALREADY_LOADED
        }

        // Create a writer for the profile, and write the profiles name
        XmlWriterSettings writerSettings = new XmlWriterSettings();
        // CloseOutput lets writer.Close flush and release the file.
        writerSettings.CloseOutput = true;
        XmlWriter writer = XmlWriter.Create(new FileStream(profilePath, FileMode.Create), writerSettings);

        writer.WriteElementString("Name", profileName);

        writer.Close();


        PlayerProfile profile = new PlayerProfile();
        profile.Name = profileName;
        profile.Path = profilePath;

        playerProfiles.Add(profile);


        return 0; // 0 - PROFILE_CREATED
    }


    public void DeleteProfile(int profileIndex)
    {
        // Index 0 to Count-1 only; anything else is ignored silently.
        if (profileIndex < 0 || profileIndex >= playerProfiles.Count || playerProfiles == null)
        {
            return;
        }

        if (File.Exists(playerProfiles[profileIndex].Path))
        {
            // The entry is removed only if its file still exists, so a profile whose file vanished
            // stays listed.
            File.Delete(playerProfiles[profileIndex].Path);

            playerProfiles.RemoveAt(profileIndex);
        }
    }


    public PlayerProfile GetProfile(int i)
    {
        if (i < 0 || i >= playerProfiles.Count || playerProfiles == null)
        {
            return null;
        }

        return playerProfiles[i];
    }


    public List<PlayerProfile> GetProfiles()
    {
        // Returns the live list, so callers' changes alter the manager's state.
        return playerProfiles;
    }


    public void SetActiveProfile(int index)
    {
        if (playerProfiles == null || index < 0 || index >= playerProfiles.Count)
        {
            return;
        }

        activeProfile = playerProfiles[index];
    }


    public PlayerProfile GetActiveProfile()
    {
        return this.activeProfile;
    }


    public bool ProfileOfNameLoaded(string name)
    {
        for (int i = 0; i < playerProfiles.Count; i++)
        {
            // Exact, case-sensitive match.
            if (name == playerProfiles[i].Name)
            {
                return true;
            }
        }

        return false;
    }
}

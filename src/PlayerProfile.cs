/*
 * Plain data holder for one profile: display name, backing file path and progress entries keyed by
 * string.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;

public class PlayerProfile    
{
    public string Name { get; set; }
    public string Path { get; set; }
    public Dictionary<string, string> Progress { get; set; } 

}

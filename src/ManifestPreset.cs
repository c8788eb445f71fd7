/*
 * Builds the text of an Android manifest from a template asset. Permissions become uses-permission
 * tags, with case-insensitive duplicates removed, and the three pieces are placed into the
 * template's format slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManifestPreset : ScriptableObject
{
    public string name;
    public string[] permissions;
    public string applcationSection;
    public string applicationTag;

    public TextAsset manifestTemplate;


    public string GetPermissionsTags()
    {
        List<string> tags = new List<string>();

        foreach (var permission in permissions)
        {
            // The check is case-insensitive and keeps the first spelling, so "CAMERA" followed by
            // "camera" yields a single tag.
            if (tags.Exists(
                delegate(string x)
                {
                    return x.ToLower() == permission.ToLower();
                }
            ) == false)
            {
                tags.Add(permission);
            }
        }

        string output = string.Empty;

        tags.ForEach(delegate(string addedPermission) {
            output += string.Format("\n\t<uses-permission android:name=\"{0}\" />", addedPermission);
            return;
        });

        return output;
    }

    public string Build()
    {
        // The template is a composite format string: {0} receives the permission tags, {1}
        // applcationSection and {2} applicationTag. Any literal braces in the template must be
        // doubled, or string.Format throws FormatException.
        string output = string.Format(
            manifestTemplate.text,
            this.GetPermissionsTags(),
            this.applcationSection,
            this.applicationTag
        );

        return output;
    }
}

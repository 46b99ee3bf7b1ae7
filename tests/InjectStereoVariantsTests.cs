/*
 * Tests the stereo-variant callback through Process, which sets the build target, builds the list
 * from keyword strings, runs the callback and reads the whole list back, so each assertion covers
 * both kept and added entries.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEditor;
using UnityEditor.Rendering;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

public class InjectStereoVariantsTests
{
    // Runs the callback on a build for the target, with one variant per string of space-separated
    // keywords, and returns every entry of the list afterwards as its keywords.
    private static string[] Process(BuildTarget target, params string[] variants)
    {
        EditorUserBuildSettings.activeBuildTarget = target;
        List<ShaderCompilerData> data = variants.Select(keywords =>
        {
            ShaderCompilerData variant = new ShaderCompilerData();
            foreach (string keyword in keywords.Split(' '))
            {
                variant.shaderKeywordSet.Enable(new ShaderKeyword(keyword));
            }
            return variant;
        }).ToList();
        new InjectStereoVariants().OnProcessShader(new Shader(), new ShaderSnippetData(), data);
        // The stub keyword set is sorted by name, so each returned string lists its keywords in
        // ordinal order, not the order given.
        return data.Select(entry => string.Join(" ", entry.shaderKeywordSet.GetShaderKeywords().Select(keyword => keyword.name))).ToArray();
    }

    [Fact]
    public void Windows64AppendsOneSwappedCopyOfEachStereoVariant()
    {
        string[] given = { "FOG_EXP UNITY_SINGLE_PASS_STEREO", "STEREO_INSTANCING_ON", "STEREO_INSTANCING_ON UNITY_SINGLE_PASS_STEREO", "FOG_EXP" };
        // Expected copies in order: the first entry gains instancing for single-pass, the second
        // the reverse, the third keeps only instancing, and FOG_EXP alone adds nothing.
        string[] copies = { "FOG_EXP STEREO_INSTANCING_ON", "UNITY_SINGLE_PASS_STEREO", "STEREO_INSTANCING_ON" };
        Assert.Equal(given.Concat(copies), Process(BuildTarget.StandaloneWindows64, given));
    }

    [Fact]
    public void OtherTargetsLeaveTheListUntouched()
    {
        string[] given = { "UNITY_SINGLE_PASS_STEREO", "STEREO_INSTANCING_ON" };
        // The 32-bit Windows target expects the list exactly as given.
        Assert.Equal(given, Process(BuildTarget.StandaloneWindows, given));
    }
}

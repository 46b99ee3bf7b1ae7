using System.Collections.Generic;
using UnityEditor;
using UnityEditor.Build;
using UnityEditor.Rendering;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// In multi-pass rendering there's two shader variants that are of note: UNITY_SINGLE_PASS_STEREO and STEREO_INSTANCING_ON
/// They both do more or less the same thing with 2 render passes, but STEREO_INSTANCING_ON "instances" the geometry in the second pass
///
/// Because we use both in our shaders (2 pass or 2 sub-materials), this takes instances of those shader variants and
/// creates a copy where the keyword is replaced with the other one, the reasoning for this is:
/// - We can't be sure if either variant is being compiled with hlslcc or similar, and since cg to gl is complicated,
///   it's prohibitively difficult to make sure all of them are setup like this for translators, having this fixed across
///   platforms makes it simple for translators to be built on this assumption
/// - This ensures Standard also uses the same variants
/// </summary>
public class InjectStereoVariants : IPreprocessShaders
{
    private readonly ShaderKeyword _unitySinglePassStereoKeyword;
    private readonly ShaderKeyword _stereoInstancingKeyword;

    // Prioritize this over builtin passes
    public int callbackOrder => 1024;

    public InjectStereoVariants()
    {
        _unitySinglePassStereoKeyword = new ShaderKeyword("UNITY_SINGLE_PASS_STEREO");
        _stereoInstancingKeyword = new ShaderKeyword("STEREO_INSTANCING_ON");
    }

    public void OnProcessShader(Shader shader, ShaderSnippetData snippet, IList<ShaderCompilerData> data)
    {
        // Only 64-bit Windows builds get the extra variants; every other target returns with the
        // list untouched.
        if (EditorUserBuildSettings.activeBuildTarget != BuildTarget.StandaloneWindows64)
            return;

        // New variants are gathered here and appended after the loop, because adding to data while
        // enumerating it would invalidate the enumerator. It also keeps the added copies from
        // being swapped back again.
        List<ShaderCompilerData> variantsToCreate = new List<ShaderCompilerData>();

        foreach (ShaderCompilerData clonedShaderCompilerData in data)
        {
            // ShaderCompilerData and ShaderKeywordSet are structs, so these locals are copies and
            // editing them leaves the entry in data unchanged.
            ShaderCompilerData shaderCompilerDataCopy = clonedShaderCompilerData;
            ShaderKeywordSet shaderCompilerKeywordSetCopy = clonedShaderCompilerData.shaderKeywordSet;

            // This isn't strictly necessary, but makes sure both are used and compiles shaders with both
            if (shaderCompilerKeywordSetCopy.IsEnabled(_unitySinglePassStereoKeyword))
            {
                // A variant with both keywords enabled only reaches this branch, and its copy ends
                // up with STEREO_INSTANCING_ON alone.
                shaderCompilerKeywordSetCopy.Disable(_unitySinglePassStereoKeyword);
                shaderCompilerKeywordSetCopy.Enable(_stereoInstancingKeyword);
                // The edited set has to be written back onto the copy, since it is a separate
                // value.
                shaderCompilerDataCopy.shaderKeywordSet = shaderCompilerKeywordSetCopy;
                variantsToCreate.Add(shaderCompilerDataCopy);
            }
            else if (shaderCompilerKeywordSetCopy.IsEnabled(_stereoInstancingKeyword))
            {
                shaderCompilerKeywordSetCopy.Enable(_unitySinglePassStereoKeyword);
                shaderCompilerKeywordSetCopy.Disable(_stereoInstancingKeyword);
                shaderCompilerDataCopy.shaderKeywordSet = shaderCompilerKeywordSetCopy;
                variantsToCreate.Add(shaderCompilerDataCopy);
            }
        }

        // Each matching variant yields exactly one copy, so N stereo variants become 2N entries.
        foreach (ShaderCompilerData variantToCreate in variantsToCreate)
        {
            // There's no way to tell if there were previous cloned variants, we just have to hope that the builtin
            // callbacks won't recreate them.
            data.Add(variantToCreate);
        }
    }
}

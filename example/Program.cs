using System;
using System.Collections.Generic;
using System.Linq;
using UnityEditor;
using UnityEditor.Rendering;
using UnityEngine;
using UnityEngine.Rendering;

// Does the Editor's part of a build: sets the target, makes one variant per argument after the
// first, runs the callback on the list and prints every entry, one line each.
EditorUserBuildSettings.activeBuildTarget = Enum.Parse<BuildTarget>(args[0]);

List<ShaderCompilerData> data = new List<ShaderCompilerData>();
foreach (string keywords in args.Skip(1))
{
    ShaderCompilerData variant = new ShaderCompilerData();
    foreach (string keyword in keywords.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        variant.shaderKeywordSet.Enable(new ShaderKeyword(keyword));
    }
    data.Add(variant);
}

new InjectStereoVariants().OnProcessShader(new Shader(), new ShaderSnippetData(), data);

foreach (ShaderCompilerData variant in data)
{
    Console.WriteLine(string.Join(" ", variant.shaderKeywordSet.GetShaderKeywords().Select(keyword => keyword.name)));
}

using UnityEngine;

/// <summary>
/// JsonUtility needs this attribute and public fields, and the JSON keys must match these field
/// names.
/// </summary>
[System.Serializable]
public class LinhaDeDialogo
{
    public string nome;
    [TextArea(3, 10)] // Cria uma caixa grande para escrever no Inspector
    public string frase;
    public string nomeImagemFundo;
    public string nomeImagemPersonagem; // Nome da imagem do personagem na pasta Resources/Avatares
}

[System.Serializable]
public class DialogoData
{
    /// <summary>
    /// The JSON root must be an object holding this array, since JsonUtility cannot parse a bare
    /// top-level array.
    /// </summary>
    public LinhaDeDialogo[] todasAsLinhas;
}

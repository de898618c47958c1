// Faz o papel da engine: monta a cena, chama Start e depois Update a cada clique.
// Uso: dotnet run -- <urlDialogo> [proximaCena]; cada linha da entrada padrão é um clique.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

GameManager jogo = new GameManager
{
    imagemDeFundo = new Image(),
    avatarPersonagem = new Image(),
    nomePersonagemTexto = new TextMeshProUGUI(),
    dialogoTexto = new TextMeshProUGUI(),
    painelDeDialogo = new GameObject(),
    painelFim = new GameObject(),
    urlDialogo = args[0],
    proximaCena = args.Length > 1 ? args[1] : null
};
jogo.painelFim.SetActive(false);
Mouse.current = new Mouse();

Chamar("Start");
while (Console.ReadLine() != null)
{
    Mouse.current.leftButton.wasPressedThisFrame = true;
    Chamar("Update");
}

// Chama o método privado como a engine faz e mostra o que está na tela
void Chamar(string metodo)
{
    typeof(GameManager).GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(jogo, null);
    Console.WriteLine("[fundo: " + jogo.imagemDeFundo.sprite?.name
        + " | avatar: " + (jogo.avatarPersonagem.enabled ? jogo.avatarPersonagem.sprite?.name : "oculto")
        + " | " + jogo.nomePersonagemTexto.text + ": " + jogo.dialogoTexto.text
        + " | diálogo " + (jogo.painelDeDialogo.activeSelf ? "visível" : "oculto")
        + " | fim " + (jogo.painelFim.activeSelf ? "visível" : "oculto")
        + " | cena: " + SceneManager.cenaCarregada + "]");
}

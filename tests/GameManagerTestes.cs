/*
 * Each test drives GameManager directly. Iniciar writes the dialogue JSON to a temp file, creates
 * the image files Resources.Load looks for, wires fresh UI objects, hides painelFim and runs
 * Start, while Clicar raises the left-button flag and runs Update. The asserts cover the first
 * line shown after Start, advancing on a click, the end of the dialogue with or without a next
 * scene, and loads that fail or bring no lines.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using Xunit;

// Cada teste faz o papel da engine: Start uma vez, depois Update com um clique
public class GameManagerTestes
{
    /// <summary>
    /// The second line has empty image names, which the tests use to check that the avatar is
    /// hidden while the background is kept.
    /// </summary>
    const string Json = "{\"todasAsLinhas\":["
        + "{\"nome\":\"Ana\",\"frase\":\"Oi!\",\"nomeImagemFundo\":\"praia\",\"nomeImagemPersonagem\":\"ana\"},"
        + "{\"nome\":\"Bia\",\"frase\":\"Tchau.\",\"nomeImagemFundo\":\"\",\"nomeImagemPersonagem\":\"\"}]}";

    /// <summary>
    /// When url is given it replaces the temp file, so json only takes effect when url is null.
    /// </summary>
    static GameManager Iniciar(string proximaCena = null, string url = null, string json = Json)
    {
        string arquivo = Path.GetTempFileName();
        File.WriteAllText(arquivo, json);
        // Empty files are enough, because Resources.Load only checks that a file with that name
        // exists, with any extension.
        Directory.CreateDirectory("Resources/Imagens");
        Directory.CreateDirectory("Resources/Avatares");
        File.WriteAllText("Resources/Imagens/praia.png", "");
        File.WriteAllText("Resources/Avatares/ana.png", "");
        GameManager jogo = new GameManager
        {
            imagemDeFundo = new Image(),
            avatarPersonagem = new Image(),
            nomePersonagemTexto = new TextMeshProUGUI(),
            dialogoTexto = new TextMeshProUGUI(),
            painelDeDialogo = new GameObject(),
            painelFim = new GameObject(),
            urlDialogo = url ?? "file://" + arquivo,
            proximaCena = proximaCena
        };
        // painelFim starts hidden so that the end test can see it switch to visible.
        jogo.painelFim.SetActive(false);
        // Mouse.current is static, so a new Mouse clears any press flag left by an earlier test.
        Mouse.current = new Mouse();
        Chamar(jogo, "Start");
        return jogo;
    }

    static void Chamar(GameManager jogo, string metodo)
    {
        typeof(GameManager).GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(jogo, null);
    }

    static void Clicar(GameManager jogo)
    {
        Mouse.current.leftButton.wasPressedThisFrame = true;
        Chamar(jogo, "Update");
    }

    [Fact]
    public void CarregaEMostraAPrimeiraLinha()
    {
        GameManager jogo = Iniciar();

        Assert.True(jogo.painelDeDialogo.activeSelf);
        Assert.Equal("Ana", jogo.nomePersonagemTexto.text);
        Assert.Equal("Oi!", jogo.dialogoTexto.text);
        Assert.Equal("praia", jogo.imagemDeFundo.sprite.name);
        Assert.True(jogo.avatarPersonagem.enabled);
        Assert.Equal("ana", jogo.avatarPersonagem.sprite.name);
    }

    [Fact]
    public void CliqueAvancaEEsvaziosEscondemOAvatarEMantemOFundo()
    {
        GameManager jogo = Iniciar();

        // With no press flag set, Update must keep the first line.
        Chamar(jogo, "Update");
        Assert.Equal("Oi!", jogo.dialogoTexto.text);

        Clicar(jogo);
        Assert.Equal("Bia", jogo.nomePersonagemTexto.text);
        Assert.Equal("Tchau.", jogo.dialogoTexto.text);
        Assert.False(jogo.avatarPersonagem.enabled);
        Assert.Equal("praia", jogo.imagemDeFundo.sprite.name);
    }

    [Theory]
    [InlineData(null)]
    [InlineData("Fase2")]
    public void FimVaiParaProximaCenaOuPainelFim(string proximaCena)
    {
        // cenaCarregada is static and shared by all tests, so it is cleared before the check.
        SceneManager.cenaCarregada = null;
        GameManager jogo = Iniciar(proximaCena);

        // Two dialogue lines and three clicks, enough to go past the last line.
        Clicar(jogo);
        Clicar(jogo);
        Clicar(jogo);

        Assert.Equal(proximaCena, SceneManager.cenaCarregada);
        // With no next scene, painelFim shows and the dialogue panel hides, and with a next scene
        // the reverse holds.
        Assert.Equal(proximaCena == null, jogo.painelFim.activeSelf);
        Assert.Equal(proximaCena != null, jogo.painelDeDialogo.activeSelf);
    }

    [Fact]
    public void UrlQueNaoCarregaOuJsonSemLinhasNaoAvancaNoClique()
    {
        // A missing local file makes SendWebRequest catch the exception and report
        // ConnectionError.
        GameManager jogo = Iniciar(url: "file:///nao-existe.json");
        string erro = jogo.dialogoTexto.text;

        Clicar(jogo);

        Assert.StartsWith("ERRO AO CARREGAR: ", erro);
        Assert.True(jogo.painelDeDialogo.activeSelf);
        // The error text must survive a click unchanged.
        Assert.Equal(erro, jogo.dialogoTexto.text);

        // Um JSON sem linhas não quebra e o clique não avança
        jogo = Iniciar(json: "{}");
        Clicar(jogo);
        Assert.True(jogo.painelDeDialogo.activeSelf);
    }
}

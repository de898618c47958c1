using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking; // Necessário para o download do arquivo
using UnityEngine.InputSystem;
using UnityEngine.UI;
using TMPro;

public class GameManager : MonoBehaviour
{
    public Image imagemDeFundo;
    public Image avatarPersonagem; // Componente onde a imagem do personagem será mostrada
    public TextMeshProUGUI nomePersonagemTexto;
    public TextMeshProUGUI dialogoTexto;
    public GameObject painelDeDialogo;
    public GameObject painelFim;

    public string urlDialogo; 
    public string proximaCena;

    private DialogoData dialogoDaCena; 
    private int indiceAtual = 0;
    private bool dialogoPronto = false; 

    void Start()
    {
        // Esconde os UIs de diálogo e avatar enquanto baixa o arquivo. 
        // Começa sem mostrar nada para o jogador
        painelDeDialogo.SetActive(false);
        // Kept hidden until a line with nomeImagemPersonagem turns it on.
        avatarPersonagem.enabled = false; // Apenas desativa o sprite, não o objeto
        StartCoroutine(BaixarDialogos());
    }

    // Corotina: Função especial que baixa dados sem travar o jogo
    System.Collections.IEnumerator BaixarDialogos()
    {
        using UnityWebRequest request = UnityWebRequest.Get(urlDialogo);
        yield return request.SendWebRequest(); // Espera o download terminar

        if (request.result == UnityWebRequest.Result.Success)
        {
            // O Unity transforma o JSON em um objeto DialogoData automaticamente
            dialogoDaCena = JsonUtility.FromJson<DialogoData>(request.downloadHandler.text);
            // Clicks are ignored until this flag is set, so AvancarDialogo never runs on a null
            // dialogoDaCena or on one without lines.
            dialogoPronto = dialogoDaCena.todasAsLinhas?.Length > 0;
            
            painelDeDialogo.SetActive(true);
            if (dialogoPronto)
            {
                MostrarDialogo();
            }
        }
        else
        {
            // The panel is shown with the error text but dialogoPronto stays false, so clicks only
            // log and never advance.
            dialogoTexto.text = "ERRO AO CARREGAR: " + request.error;
            painelDeDialogo.SetActive(true);
        }
    }

    // Detecta o clique do mouse
    void Update()
    {
        // Verifica se existe um mouse conectado e se o botão esquerdo foi apertado
        if (Mouse.current != null && Mouse.current.leftButton.wasPressedThisFrame)
        {
            Debug.Log("Clique detectado!");
            
            if (dialogoPronto)
            {
                AvancarDialogo();
            }
            else
            {
                Debug.Log("O diálogo não está pronto. Verifique se o JSON foi carregado sem erros.");
            }
        }
    }

    void AvancarDialogo()
    {
        // The index advances before the bound check, so with 3 lines the third click moves it to 3
        // and ends the dialogue.
        indiceAtual++; // Passa para a próxima linha

        // Verifica se existem mais linhas no JSON
        if (indiceAtual < dialogoDaCena.todasAsLinhas.Length)
        {
            MostrarDialogo();
        }
        else
        {
            // garante que o clique pare de contar frases automaticamente
            dialogoPronto = false; 

            // Verifica se esta cena tem uma próxima fase definida
            if (!string.IsNullOrEmpty(proximaCena))
            {
                // Carrega a próxima fase
                SceneManager.LoadScene(proximaCena); 
            }
            else
            {
                // Se não tem próxima cena, é o fim do jogo (o Finale)
                painelDeDialogo.SetActive(false); // Esconde a caixa de texto
                
                // Verifica se você arrastou o Painel_FIM para o Inspetor do GameManager
                if (painelFim != null)
                {
                    painelFim.SetActive(true); // Acende o Painel de FIM!
                }
            }
        }
    }

    void MostrarDialogo()
    {
        // indiceAtual must be a valid index; AvancarDialogo checks the bound before calling, and
        // the first call uses index 0.
        LinhaDeDialogo linhaAtual = dialogoDaCena.todasAsLinhas[indiceAtual];

        // 1. Ajusta a imagem de fundo
        if (!string.IsNullOrEmpty(linhaAtual.nomeImagemFundo))
        {
            // Resources.Load returns null for a name not found under Resources/Imagens, which
            // leaves the background without a sprite.
            imagemDeFundo.sprite = Resources.Load<Sprite>("Imagens/" + linhaAtual.nomeImagemFundo);
        }

        // 2. Atualiza os textos
        nomePersonagemTexto.text = linhaAtual.nome;
        dialogoTexto.text = linhaAtual.frase;

        // 3. Ajusta o avatar 
        if (!string.IsNullOrEmpty(linhaAtual.nomeImagemPersonagem))
        {
            avatarPersonagem.enabled = true; // Ativa o sprite pois o campo não está vazio
            avatarPersonagem.sprite = Resources.Load<Sprite>("Avatares/" + linhaAtual.nomeImagemPersonagem);
        }
        else
        {
            // Se o campo estiver vazio no JSON, esconde o sprite
            avatarPersonagem.enabled = false;
        }
    }
}

// Substituto (stand-in) da engine Unity, do TextMesh Pro e do Input System: só o que src/ chama.
// A engine não existe nestas máquinas; o JSON e o download passam às classes do próprio .NET.
using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        // Roda a corotina até o fim, cada passo de uma vez
        public void StartCoroutine(IEnumerator rotina)
        {
            while (rotina.MoveNext())
            {
            }
        }
    }

    public class GameObject
    {
        public bool activeSelf = true;

        public void SetActive(bool valor)
        {
            activeSelf = valor;
        }
    }

    public static class Debug
    {
        public static void Log(object mensagem)
        {
            Console.WriteLine(mensagem);
        }
    }

    public class Sprite
    {
        public string name;
    }

    public static class Resources
    {
        // Procura um arquivo com esse nome (qualquer extensão) na pasta Resources do diretório atual
        public static T Load<T>(string caminho) where T : Sprite, new()
        {
            string pasta = Path.Combine("Resources", Path.GetDirectoryName(caminho));
            string nome = Path.GetFileName(caminho);
            if (!Directory.Exists(pasta) || Directory.GetFiles(pasta, nome + ".*").Length == 0)
            {
                return null;
            }
            return new T { name = nome };
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions opcoes = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, opcoes);
        }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minimo, int maximo)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Image
    {
        public bool enabled = true;
        public Sprite sprite;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI
    {
        public string text;
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text;
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError }

        static readonly HttpClient cliente = new HttpClient();

        public Result result;
        public string error;
        public DownloadHandler downloadHandler = new DownloadHandler();
        private string url;

        public static UnityWebRequest Get(string url)
        {
            return new UnityWebRequest { url = url };
        }

        // Baixa de verdade (http://, https:// ou file://) antes de devolver
        public UnityWebRequest SendWebRequest()
        {
            try
            {
                Uri endereco = new Uri(url);
                downloadHandler.text = endereco.IsFile
                    ? File.ReadAllText(endereco.LocalPath)
                    : cliente.GetStringAsync(endereco).GetAwaiter().GetResult();
                result = Result.Success;
            }
            catch (Exception e)
            {
                result = Result.ConnectionError;
                error = e.Message;
            }
            return this;
        }

        public void Dispose()
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Cenas não existem aqui: guarda o nome pedido para o exemplo e os testes
        public static string cenaCarregada;

        public static void LoadScene(string nome)
        {
            cenaCarregada = nome;
            Debug.Log("Cena carregada: " + nome);
        }
    }
}

namespace UnityEngine.InputSystem
{
    public class ButtonControl
    {
        public bool wasPressedThisFrame;
    }

    public class Mouse
    {
        public static Mouse current;
        public ButtonControl leftButton = new ButtonControl();
    }
}

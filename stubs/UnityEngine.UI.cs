// Stand-in for Unity's UI Image, part of the UnityEngine.cs stand-in.
namespace UnityEngine.UI;

public class Image : Behaviour
{
    public float fillAmount;
}

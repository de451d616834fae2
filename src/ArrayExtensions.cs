/// <summary>
/// Returns a random element of the array; an empty array throws on indexing.
/// </summary>
public static class ArrayExtensions
{
    public static T RandomItem<T>(this T[] array)
    {
        return array[UnityEngine.Random.Range(0, array.Length)];
    }
}

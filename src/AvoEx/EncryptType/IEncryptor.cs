/*
 * Contract for a wrapper whose value of type T is set and read back.
 */
namespace AvoEx.EncryptType
{
    public interface IEncryptor<T>
    {
        T ToSystemType();

        void SetValue(T value);
    }
}

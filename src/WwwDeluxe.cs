// NetworkManager imports this namespace; the types it holds are not used by the project.
namespace WwwDeluxe
{
}

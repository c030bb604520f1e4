// CarData.cs and CarUpateItem.cs say "using Utils;" and take nothing from it.
namespace Utils {
}

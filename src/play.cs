// using play; 으로 들여오는 이름공간. 아직 이 안의 형식을 쓰는 곳이 없어 자리만 잡아 둔다.
namespace play
{
}

/*
 * Holds an image path with an integer position and a date kept as text; the constructor sets all
 * three, and every property can be reassigned.
 */
namespace velbeRex
{
	public class ImagePosition
	{

		private int		_Position;
		private string	_Path;
		private string	_Date;


		public int Position {
			get {
				return _Position;
			}
			set {
				_Position = value;
			}
		}

		public string Path {
			get {
				return _Path;
			}
			set {
				_Path = value;
			}
		}

		public string	DateString {
			get {
				return _Date;
			}
			set {
				_Date = value;
			}
		}

		public ImagePosition(string path, int position, string date) {
				_Path = path;
				_Position = position;
				_Date = date;
		}
	}
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// A grid of pointy-top hexes on the ground plane (y = 0), rows along z, odd rows shifted half a
/// hex along x. _hexSize is the distance from a hex's centre to its corners.
/// </summary>
public class MapController : MonoBehaviour {
	public float _hexSize = 1f;

	private int _width;
	private int _height;
	private HexagonController[,] _hexes;

	private List<HexagonController> _highlighted = new List<HexagonController>();
	private SelectionFlag _highlightFlag;
	private List<HexagonController> _range = new List<HexagonController>();
	private SelectionFlag _rangeFlag;

	// Axial steps to the six neighbours.
	private static readonly int[,] Directions = { { 1, 0 }, { 1, -1 }, { 0, -1 }, { -1, 0 }, { -1, 1 }, { 0, 1 } };
	private static readonly float Sqrt3 = (float)Math.Sqrt(3);

	public void Build(int width, int height) {
		_width = width;
		_height = height;
		_hexes = new HexagonController[width, height];

		for (int y = 0; y < height; y++) {
			for (int x = 0; x < width; x++) {
				var hex = new GameObject("hex" + x + "_" + y).AddComponent<HexagonController>();
				hex.transform.SetParent(transform);
				hex.transform.localPosition = new Vector3(_hexSize * Sqrt3 * (x + 0.5f * (y & 1)), 0, _hexSize * 1.5f * y);
				hex._x = x;
				hex._y = y;
				new GameObject("environment").transform.SetParent(hex.transform, false);
				_hexes[x, y] = hex;
			}
		}
	}

	/// <summary>
	/// The map element's width and height, and its "hex" elements: altitude and a scenery
	/// prefab ("world/&lt;environment&gt;Prefab").
	/// </summary>
	public void Load(XmlElement root) {
		Build(GameController.ReadInt(root, "width"), GameController.ReadInt(root, "height"));

		foreach (XmlElement node in root.SelectNodes("hex")) {
			var hex = GetHexAt(GameController.ReadInt(node, "x"), GameController.ReadInt(node, "y"));

			hex._altitude = GameController.ReadFloat(node, "altitude");

			if (node.HasAttribute("environment")) {
				hex._environment = node.GetAttribute("environment");
				UnityHelper.CreatePrefab("world/" + hex._environment + "Prefab", hex.GetEnvironment());
			}
		}
	}

	public void Save(XmlElement root) {
		root.SetAttribute("width", _width.ToString());
		root.SetAttribute("height", _height.ToString());

		foreach (var hex in _hexes) {
			if (hex._altitude != 0 || hex._environment != null) {
				var node = root.OwnerDocument.CreateElement("hex");
				root.AppendChild(node);

				node.SetAttribute("x", hex._x.ToString());
				node.SetAttribute("y", hex._y.ToString());
				node.SetAttribute("altitude", hex._altitude.ToString(CultureInfo.InvariantCulture));

				if (hex._environment != null) {
					node.SetAttribute("environment", hex._environment);
				}
			}
		}
	}

	public HexagonController GetHexAt(int x, int y) {
		return (x >= 0 && x < _width && y >= 0 && y < _height) ? _hexes[x, y] : null;
	}

	/// <summary>
	/// The hex under a point of the ground plane, or null off the map.
	/// </summary>
	public HexagonController GetHex(Vector3 worldPosition) {
		var point = worldPosition - transform.position;

		// Fractional axial coordinates, rounded as cube coordinates.
		float q = (Sqrt3 / 3f * point.x - point.z / 3f) / _hexSize;
		float r = 2f / 3f * point.z / _hexSize;
		float s = -q - r;

		int rq = (int)Math.Round(q);
		int rr = (int)Math.Round(r);
		int rs = (int)Math.Round(s);

		float dq = Math.Abs(rq - q);
		float dr = Math.Abs(rr - r);
		float ds = Math.Abs(rs - s);

		if (dq > dr && dq > ds) {
			rq = -rr - rs;
		} else if (dr > ds) {
			rr = -rq - rs;
		}

		return GetHexAt(rq + (rr - (rr & 1)) / 2, rr);
	}

	public GameObject GetHexagonObject(Vector3 worldPosition) {
		var hex = GetHex(worldPosition);
		return hex ? hex.gameObject : null;
	}

	/// <summary>
	/// Where the ray through the screen point meets the ground plane.
	/// </summary>
	public static Vector3 GetWorldPosition(Camera camera, Vector3 screenPoint) {
		var ray = camera.ScreenPointToRay(screenPoint);
		return ray.origin - ray.direction * (ray.origin.y / ray.direction.y);
	}

	public List<HexagonController> GetNeighbours(HexagonController hex) {
		var neighbours = new List<HexagonController>();
		int q = hex._x - (hex._y - (hex._y & 1)) / 2;

		for (int i = 0; i < 6; i++) {
			int r = hex._y + Directions[i, 1];
			var neighbour = GetHexAt(q + Directions[i, 0] + (r - (r & 1)) / 2, r);

			if (neighbour) {
				neighbours.Add(neighbour);
			}
		}

		return neighbours;
	}

	/// <summary>
	/// The hexes within moves steps of from, each with the hex a shortest path comes from; an
	/// occupied hex ends a path.
	/// </summary>
	public Dictionary<HexagonController, HexagonController> GetRange(HexagonController from, int moves) {
		var range = new Dictionary<HexagonController, HexagonController> { { from, null } };
		var border = new List<HexagonController> { from };

		for (int i = 0; i < moves; i++) {
			var next = new List<HexagonController>();

			foreach (var hex in border) {
				foreach (var neighbour in GetNeighbours(hex)) {
					if (!range.ContainsKey(neighbour)) {
						range[neighbour] = hex;

						if (!neighbour._occupiedBy) {
							next.Add(neighbour);
						}
					}
				}
			}

			border = next;
		}

		return range;
	}

	/// <summary>
	/// The hexes from the one after from to to, within moves steps; null when to is out of reach.
	/// </summary>
	public List<HexagonController> FindPath(HexagonController from, HexagonController to, int moves) {
		var range = GetRange(from, moves);

		if (to == from || !range.ContainsKey(to)) {
			return null;
		}

		var path = new List<HexagonController>();

		for (var hex = to; hex != from; hex = range[hex]) {
			path.Insert(0, hex);
		}

		return path;
	}

	public Vector3 GetCenter() {
		return (_hexes[0, 0].transform.position + _hexes[_width - 1, _height - 1].transform.position) / 2;
	}

	/// <summary>
	/// Takes the flag off the hexes the last call marked and puts it on these; null only clears.
	/// </summary>
	public void HighlightHexes(IEnumerable<HexagonController> hexes, SelectionFlag flag) {
		Highlight(_highlighted, ref _highlightFlag, hexes, flag);
	}

	public void HighlightRange(IEnumerable<HexagonController> hexes, SelectionFlag flag) {
		Highlight(_range, ref _rangeFlag, hexes, flag);
	}

	private void Highlight(List<HexagonController> marked, ref SelectionFlag markedFlag, IEnumerable<HexagonController> hexes, SelectionFlag flag) {
		foreach (var hex in marked) {
			hex._selection &= ~markedFlag;
		}

		marked.Clear();
		markedFlag = flag;

		if (hexes != null) {
			marked.AddRange(hexes);
		}

		foreach (var hex in marked) {
			hex._selection |= flag;
		}
	}
}

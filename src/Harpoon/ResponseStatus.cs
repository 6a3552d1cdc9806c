namespace Harpoon {
	public enum ResponseStatus {
		OK,
		ERROR
	}
}

// Base of the serializers that keep one T as a single PlayerPrefs string; each subclass writes its own Save and Load.
public class PlayerPrefsStringDataSerializer<T> {
}
